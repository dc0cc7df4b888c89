/*
 * Spawns ExplosionPrefab at a point with a set scale and removes this object from the Radar. It
 * can also schedule the spawned effect for destruction after TimeOut seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{

    [Header("Explosion Parameters")]
    [Space]
    [SerializeField]
    GameObject ExplosionPrefab;

    [SerializeField]
    Vector3 Scale;

    GameObject gameObj;

    [SerializeField]
    float TimeOut = -1;

    //start explosion effect
    public bool Explode(string explosion, Vector3 contactNormal) {

        // Any non-empty name triggers the effect, because the name is not compared against
        // anything.
        if (explosion != string.Empty)
        {
            // The contactNormal argument is used as the spawn position.
            gameObj = Instantiate(ExplosionPrefab, contactNormal, Quaternion.identity);
            gameObj.SetActive(true);
            gameObj.transform.localScale = new Vector3(Scale.x, Scale.y, Scale.z);
            Radar.RemoveRadarObject(gameObject);

            // With the default of -1 the spawned effect is never destroyed here.
            if (TimeOut != -1)
                Destroy(gameObj, TimeOut);

            return true;
        }

        return false;

    }
   
}      
