/*
 * Plays named explosions from the explodes list. Awake points each entry's source at its
 * ExplosionPrefab and sets that prefab's scale to exScale. It also leaves the targetPrefab and
 * bomb fields holding the last entry's values. exStart with a name spawns source under that shared
 * targetPrefab and keeps the clone in bomb, which exStop later deactivates. The position overloads
 * spawn free-standing effects that remove themselves after 6 seconds and never touch bomb.
 */
using UnityEngine;

public class ExplosionEffects : MonoBehaviour
{

    [Space]
    public Explode[] explodes;

    float delay;
    GameObject bomb;
    /// <summary>
    /// After Awake these hold the values from the last entry, whichever explosion is later started.
    /// </summary>
    GameObject targetPrefab;

    private void Awake()
    {
        //setup explosion effects
        foreach (Explode exp in explodes)
        {

            exp.source = exp.ExplosionPrefab;
            // Sets the scale on the referenced prefab itself, so every later Instantiate of source
            // starts at exScale: 3 gives (3, 3, 3).
            exp.source.transform.localScale = new Vector3(exp.exScale, exp.exScale, exp.exScale);
            targetPrefab = exp.TargetPrefab;
            bomb = exp.bomb;

        }

    }

    public void exStart(string exName) {
        
        // Only the first entry whose name matches is started.
        foreach (Explode exp in explodes)
        {

            GameObject o = null;

            if (exp == null)
            {
                Debug.LogWarning("Explosion " + exName + " not found");
                return;
            }
                
            if (exp.ExplosionName == exName)
            {
                o = exp.source;

                setup(o, exName);

                break;

            }

        }

    }

    public void exStart(string exName, Vector3 pos) {

        foreach (Explode exp in explodes)
        {

            if (exp == null)
            {
                Debug.LogWarning("Explosion " + exName + " not found");
                return;
            }

            // There is no break, so every matching entry with an ImpactPrefab spawns one, and
            // matching entries without one are skipped silently.
            if (exp.ExplosionName == exName && exp.ImpactPrefab != null)
            {

                Debug.Log("Explosion " + exName);

                // The impact becomes a child of this object, so it moves with it until it is
                // destroyed 6 seconds later.
                GameObject expl = Instantiate(exp.ImpactPrefab, pos, Quaternion.identity, transform);
                scaleExplosion(expl);
                Destroy(expl, 6f);

            }
            
        }

    }

    public void exStart(string exName, Vector3 pos, Vector3 normal)
    {

        foreach (Explode exp in explodes)
        {

            if (exp == null)
            {
                Debug.LogWarning("Explosion " + exName + " not found");
                return;
            }

            if (exp.ExplosionName == exName)
            {
                
                // LookRotation(normal) points the effect's forward axis along the given normal.
                GameObject expl = Instantiate(exp.source, pos, Quaternion.LookRotation(normal));

                if (exp.ImpactPrefab != null)
                {
                    GameObject imp = Instantiate(exp.ImpactPrefab, pos, Quaternion.LookRotation(normal));
                    scaleExplosion(imp);
                    Destroy(imp, 6f);
                }

                scaleExplosion(expl);
                Destroy(expl, 6f);

            }

        }

    }

    public void exStop(string exName) {

        foreach (Explode exp in explodes)
        {

            GameObject o = null;

            // destroyExplosion works on the bomb field, so it deactivates whatever the name-only
            // exStart spawned most recently, regardless of which name matched here.
            if (exp.ExplosionName == exName)
            {

                o = exp.source;

                destroyExplosion(o);

                break;

                
            }

            if (exp == null)
                return;

        }


    }

    //setup the explosion gameObject 
    void setup(GameObject exp, string exName)
    {

        startExlposion(exp, exName);
        scaleExplosion(exp);

    }

    //scale gameObject
    void scaleExplosion(GameObject exp) {

        // Writes back the current localScale, so the object keeps the scale it got from source.
        exp.GetComponent<Transform>().localScale = exp.transform.localScale;

    }

    //Implement effect on main target prefab
    void startExlposion(GameObject exp, string exName)
    {

        Vector3 newPos = Vector3.zero;
        Quaternion rotation = targetPrefab.GetComponent<Transform>().transform.rotation;
        // Spawned at the origin and then parented with worldPositionStays false, so it sits at
        // targetPrefab's local origin and takes on its rotation.
        bomb = Instantiate(exp, newPos, Quaternion.identity);

        bomb.transform.SetParent(targetPrefab.GetComponent<Transform>(), false);

        bomb.SetActive(true);


        // The clone is renamed to the explosion name so it can be picked out in the hierarchy.
        bomb.name = exName;

    }

    //destroy obj
    void destroyExplosion(GameObject exp) {

        // Deactivates the clone without destroying it, and does nothing if no explosion was
        // started by name.
        if (bomb != null)
            bomb.SetActive(false);

    }



}
