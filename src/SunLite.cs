/*
 * Keeps the Light of the last instance to start in a static field, so SwitchLite can toggle it
 * from any code.
 */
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
        glow = GetComponent<Light>();
    }

    public static void SwitchLite()
    {
        glow.enabled = !glow.enabled;
    }
    #endregion
}
#endregion
