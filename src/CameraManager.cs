/*
 * Switches between a fixed set of cameras by name and reports which one is active. Showing or
 * hiding a camera always toggles its Camera and its AudioListener together, so the listening point
 * moves with the view. cShow and cExhibit also pass the array index of the chosen camera to
 * rectalPos.camIdx. The static camIndex is shared state: Start seeds it from the last enabled
 * camera and currentCamera refreshes it, while FollowCam overwrites it on every physics step.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    public Camera[] cameras;
    /// <summary>
    /// Receives the array index of the camera that cShow or cExhibit turns on.
    /// </summary>
    public RectalPosition rectalPos;
    /// <summary>
    /// Static, so every CameraManager and FollowCam reads and writes the same value.
    /// </summary>
    public static int camIndex;

    [HideInInspector]
    public static CameraManager instance;

    //Create a singleton 
    private void Awake() {

        //check if there is already a CameraManager in the scene
        if (instance == null)
            instance = this;
        else
        {

            //the kept one takes over this scene's cameras, then destroy this and return from the script
            instance.cameras = cameras;
            instance.rectalPos = rectalPos;
            Destroy(gameObject);
            return;

        }

        //this object will not be destroyed when you go to next scene
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {

        // cIsEnabled returns -1 only when an array slot is null, and then camIndex keeps its
        // earlier value, which starts at 0.
        int idx = cIsEnabled();

        if (idx > -1)
            camIndex = idx;

    }

    //return index of the enable camera
    public static int CamIndex()
    {

        return camIndex;

    }

    //enable a camera
    public void cShow(string name) {

        // idx counts array positions so that the value given to rectalPos matches the camera's
        // index in cameras.
        int idx = 0;

        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + name + " not found");
                break;

            }

            if (cam.name == name)
            {

                rectalPos.camIdx = idx;
                // Each camera object is expected to carry an AudioListener next to its Camera
                // component.
                cam.GetComponent<Camera>().enabled = true;
                cam.GetComponent<AudioListener>().enabled = true;
                break;

            }

            idx++;

        }

    }

    //disable a camera
    public void cHide(string name) {

        // Unlike cShow, hiding a camera leaves rectalPos.camIdx unchanged.
        int idx = 0;

        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + name + " not found");
                break;

            }

            if (cam.name == name)
            {

                cam.GetComponent<Camera>().enabled = false;
                cam.GetComponent<AudioListener>().enabled = false;
                break;

            }

            idx++;

        }

    }

    //show only one camera
    public void cExhibit(string name) {

        // There is no break after the match, so every other camera in the array is switched off as
        // well. For example, cExhibit on the camera at index 1 of three enables 1 and disables 0
        // and 2.
        int idx = 0;

        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + name + " not found");
                break;

            }

            if (cam.name == name)
            {

                rectalPos.camIdx = idx;
                cam.GetComponent<Camera>().enabled = true;
                cam.GetComponent<AudioListener>().enabled = true;
                

            }
            else
            {

                cam.GetComponent<Camera>().enabled = false;
                cam.GetComponent<AudioListener>().enabled = false;

            }

            idx++;

        }

    }

    //check if camera is enabled
    public bool cEnabled(string name) {

        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + name + " not found");
                return false;

            }

            // Returns true only when a camera with this name is currently enabled, and false when
            // none matches.
            if (cam.name == name && cam.enabled)
                return true;

        }

        return false;

    }

    //enable the camera by status
    public void cEnable(string name, bool enable) {

        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + name + " not found");
                continue;
            }

            if (cam.name == name)
            {

                cam.enabled = enable;
                break;

            }

        }

    }
    
    //return the index of current enabled camera in the array
    public int cIsEnabled() {

        int idx = 0;
        int cIdx = 0;


        // The last enabled camera wins: with cameras 0 and 2 enabled the result is 2. With none
        // enabled it returns 0, the same as for the first camera.
        foreach (Camera cam in cameras)
        {

            if (cam == null)
            {

                Debug.LogWarning("Camera " + idx + " not found");
                return -1;

            }

            if (cam.enabled)
            {
                cIdx = idx;
            }

            idx++;

        }

        return cIdx;

    }

    //return current enabled camera in array
    public Camera currentCamera() {

        // Also refreshes the shared static camIndex as a side effect; as in Start, it keeps its
        // earlier value when cIsEnabled returns -1.
        int idx = cIsEnabled();

        if (idx > -1)
            camIndex = idx;

        return cameras[camIndex];

    }

}
