/*
 * Removes the object this script sits on once lifeTime seconds have passed after it starts.
 */
using System.Collections;
using UnityEngine;

public class DecalDestroyer : MonoBehaviour
{
    //Destroy Decal
    public float lifeTime = 5f;
    
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
