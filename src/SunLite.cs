#region SunLite
using UnityEngine;

public class SunLite : MonoBehaviour
{

    #region Fields
    private static Light glow;
    #endregion

    #region Methods
    private void Start()
    {
        Light light = GetComponent<Light>();
        glow = light;
    }

    public static void SwitchLite()
    {
        glow.enabled = !glow.enabled;
    }
    #endregion
}
#endregion
