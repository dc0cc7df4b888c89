using UnityEngine;
using UnityEngine.Video;

public class VideoManager: MonoBehaviour {
    public Video[] videos;
    Video prevVideoPlay;
    Video prevVideoStop;
    Video prevVideoPause;
    string prevNamePlay = string.Empty;
    string prevNameStop = string.Empty;
    string prevNamePause = string.Empty;

    void Awake(){
        setUp();
    }
   public void vPlay(string name){
     setUp();
     Video v;
     if(prevNamePlay != name){
         v = System.Array.Find(videos, video => video.name == name);
     if(v == null){
         Debug.LogWarning("Video Player " + name + " not found");
         return;
     }
     prevNamePlay = name;
     prevVideoPlay = v;
     }
     prevVideoPlay.source.Play();
   }

   public void vStop(string name){
     Video v;
     if(prevNameStop != name){
     v= System.Array.Find(videos,video=> video.name == name );
     if(v == null){
         Debug.LogWarning("Video Player " + name + " not found");
         return;
     }
     prevNameStop = name;
     prevVideoStop = v;
     }
     prevVideoStop.source.Stop();
     
   }
    public void vPause(string name){
     Video v;
     if(prevNamePause != name){
     v= System.Array.Find(videos,video=> video.name == name);
     if(v == null){
         Debug.LogWarning("Video Player " + name + " not found" );
         return;
     }
     prevNamePause = name;
     prevVideoPause = v;
     }
     prevVideoPause.source.Pause();
     
   }

   private GameObject getCamera(string name){
       foreach(Camera camera in FindObjectsOfType<Camera>()){
           if(camera.name == name){
               return GameObject.Find(camera.name);
           }
       }
       return null;
   }
    private void setUp(){
            foreach(Video v in videos)
            {
                GameObject camera = 
               getCamera(v.camera);
                if(camera == null){
                    Debug.LogWarning("Error: No Camera Decteted "+ v.camera );
                    return;
                }
                if(v.source == null){
                v.source = camera.AddComponent<VideoPlayer>();
                }
                v.source.playOnAwake = v.PlayOnAwake;
                v.source.frame = v.StartAtFrame;
                v.source.isLooping = v.loop;
                v.source.clip = v.movieClip;
                if(v.FarPlane){
                v.source.renderMode=VideoRenderMode.CameraFarPlane;
                }
                else{
                     v.source.renderMode=VideoRenderMode.CameraNearPlane;
                }

            }
    }
}
[System.Serializable]
public class Video {
    [Header("Video Manager Parameters _____________________________________________")]
    public string name; // Friendly Name
    public string Description; // Description for Video
     [Space]
    public VideoClip movieClip;  // Movie Clip Of Video
     [Space]
    [Tooltip("Use camera name and not Tag name.")]
    public string camera; // Camera Name
    public bool PlayOnAwake; // Auto Play Video on Awake ?
    public bool loop; // Video on loop
    public long StartAtFrame; // Start Video at
    [HideInInspector]
    public VideoPlayer source; // Hide Video parameter
    public bool FarPlane = true; // Video on far camera Plane

    // If false object on near plane so any game Object will show in front of you.
    // When true then you can say objects on camera FarPlane and can display objects in background.
}
