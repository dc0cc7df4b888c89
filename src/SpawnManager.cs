using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public Spawn[] spawns;
    private GameObject gameObj;
    void Awake()
    {
        foreach(Spawn s in spawns) // Fill Game Object for this script (Warning Code!)
        {
           gameObj = s.GameObj;
        }
    }

    public void spawnGameObject(string spawnName, Vector3 posV)
    {
        foreach(Spawn s in spawns)
        {
            if(s.spawnName == spawnName){
                gameObj = Instantiate(s.SpawnPrefab ,  posV , Quaternion.identity );
                if(s.Awake){
                    gameObj.SetActive(true);
                     gameObj.transform.localScale = new Vector3(s.Scale, s.Scale, s.Scale);
                 
                }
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
                gameObj = Instantiate(s.SpawnPrefab ,posV , Quaternion.LookRotation(rotation) );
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
                    return;
                }
                Transform parentObj;
                parentObj = parent.GetComponent<Transform>().transform;
                gameObj = Instantiate(s.SpawnPrefab ,  parentObj.position, Quaternion.LookRotation(rotation) );
                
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
                Transform parent = s.ParentPrefab.GetComponent<Transform>();
               gameObj = Instantiate(s.SpawnPrefab);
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
                for(int i=0; i < Count; i++){
                    posV = RandPosition(posV , randMin, randMax);
                    gameObj = Instantiate(s.SpawnPrefab , posV , Quaternion.identity );
                    if (s.TimeOut !=-1){
                        Destroy(gameObj , s.TimeOut);
                    }
                  
                }
            }
        }
        
    }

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
                  Destroy(gameObj , timeOut);
            }
        }
    }

}
