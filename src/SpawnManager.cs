/*
 * Creates and destroys prefab instances, looking each up by name in the spawns array. Each
 * spawnGameObject overload scans every entry, and each entry whose spawnName matches gets its own
 * instance, so duplicate names spawn several. The newest instance is written both to the shared
 * gameObj field and to that entry's GameObj, which spawnDestroy later reads. A TimeOut other than
 * -1 schedules destruction after that many seconds.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public Spawn[] spawns;
    private GameObject gameObj;
    void Awake()
    {
        foreach(Spawn s in spawns) // Fill Game Object for this script (Warning Code!)
        {
           // Leaves gameObj holding the last entry's GameObj.
           gameObj = s.GameObj;
        }
    }

    public void spawnGameObject(string spawnName, Vector3 posV)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName == spawnName){
                gameObj = Instantiate(s.SpawnPrefab ,  posV , Quaternion.identity );
                // Overwrites any earlier reference, so spawnDestroy only reaches the newest
                // instance.
                s.GameObj = gameObj;
                if(s.Awake){
                    gameObj.SetActive(true);
                 
                }
                // Uniform scale, e.g. Scale 2 gives (2, 2, 2).
                gameObj.transform.localScale = new Vector3(s.Scale, s.Scale, s.Scale);
                // Set Timeout Value to -1 for infinite time
                if (s.TimeOut !=-1){
                    Destroy(gameObj , s.TimeOut);
                }
              
            }
        }
    }
    public void spawnGameObject(string spawnName, Vector3 posV, Vector3 rotation)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName == spawnName){
                // LookRotation turns the direction vector into a facing; unlike the first
                // overload, nothing is activated here.
                gameObj = Instantiate(s.SpawnPrefab ,posV , Quaternion.LookRotation(rotation) );
                s.GameObj = gameObj;
                gameObj.transform.localScale = new Vector3(s.Scale, s.Scale, s.Scale);
                // Set Timeout Value to -1 for infinite time
                if(s.TimeOut !=-1){
                    Destroy(gameObj , s.TimeOut);
                }
              
            }
        }
        
    }
    public void spawnGameObject(string spawnName, Vector3 posV, Vector3 rotation, GameObject parent)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName == spawnName){
                if(s.SpawnPrefab == null)
                {
                    // Exits the whole method, so later entries with the same name are not spawned
                    // either.
                    return;
                }
                Transform parentObj;
                parentObj = parent.GetComponent<Transform>().transform;
                // Only the parent's position is used; the instance is not attached to it.
                gameObj = Instantiate(s.SpawnPrefab ,  parentObj.position, Quaternion.LookRotation(rotation) );
                s.GameObj = gameObj;
                
                gameObj.transform.localScale = new Vector3(s.Scale, s.Scale, s.Scale);
                // Set Timeout Value to -1 for infinite time
                if (s.TimeOut !=-1){
                  Destroy(gameObj , s.TimeOut);
                }
              
            }
        }
        
    }
   

    public void spawnGameObject(string spawnName)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName == spawnName){
                Transform parent = s.ParentPrefab != null ? s.ParentPrefab.GetComponent<Transform>() : null;
               gameObj = Instantiate(s.SpawnPrefab);
               s.GameObj = gameObj;
               // false keeps the prefab's local values relative to the parent; a null parent
               // leaves it at the scene root.
               gameObj.transform.SetParent(parent,false);
               gameObj.transform.localScale = new Vector3(s.Scale, s.Scale, s.Scale);
                // Set Timeout Value to -1 for infinite time
                if (s.TimeOut !=-1){
                    Destroy(gameObj , s.TimeOut);
                }
              
            }
        }
    }
    public void spawnGameObject(string spawnName,Vector3 posV, int Count, float  randMin, float randMax){
        foreach(Spawn s in spawns){
            if(s.spawnName == spawnName){
                // A Count of zero or less spawns nothing; these instances are not scaled.
                for(int i=0; i < Count; i++){
                    Vector3 pos = RandPosition(posV , randMin, randMax);
                    gameObj = Instantiate(s.SpawnPrefab , pos , Quaternion.identity );
                    s.GameObj = gameObj;
                    if (s.TimeOut !=-1){
                        Destroy(gameObj , s.TimeOut);
                    }
                  
                }
            }
        }
        
    }

    /// <summary>
    /// Each axis gets its own offset, and pos is a copied struct, so the caller's vector is
    /// unchanged. E.g. pos (0,0,0) with min -1 and max 1 puts each axis within [-1, 1].
    /// </summary>
    private Vector3 RandPosition(Vector3 pos, float  min, float max){
        pos.x += Random.Range(min,max);
        pos.y += Random.Range(min,max);
        pos.z += Random.Range(min,max);
        return pos;
    }

    public void spawnDestroy(string spawnName, float timeOut)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName==spawnName)
            {
                  // Removes only the last instance recorded for each matching entry.
                  Destroy(s.GameObj , timeOut);
            }
        }
    }

}
