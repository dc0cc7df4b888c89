/*
 * Moves this camera around target in one of five modes, chosen by camChange and cycled with the V
 * key while HyperSpaceJump.enableCamera is true. Update only changes the mode and asks
 * CameraManager which camera to show. FixedUpdate does the placing through changeCameraPos on
 * every physics step. Mode 1 eases the camera to an inspector-set offset with a vertical look
 * adjustment, modes 2 to 4 use hard-coded offsets, and mode 5 leaves this transform where it is
 * and hands the view to FixedCamera. Every mode also writes the shared CameraManager.camIndex.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour
{
    [SerializeField]
    public Transform target;
    private Transform camT;

    private CameraManager camManager;
    
    //Camera Default distance from target
    public float cX;
    /// <summary>
    /// cX, cY and cZ together form the mode 1 offset, measured in the target's local space.
    /// </summary>
    public float cY;
    public float cZ;
    /// <summary>
    /// Lowers the mode 1 camera point in world y after the offset has been rotated into place.
    /// </summary>
    public float cLK;
    /// <summary>
    /// Blend factor for each step: with slp 5 and a 0.02 s physics step, the camera covers 10% of
    /// the remaining distance on each step.
    /// </summary>
    public float slp;
    /// <summary>
    /// Stays in the range 1 to 5 and starts at 1 in Awake.
    /// </summary>
    public int camChange;

    //add script listener to check for enable/disable camera    
    private HyperSpaceJump hJump;

    //Use this for initialization
    void Awake() {

        // A HyperSpaceJump must exist in the scene, because Update reads its enableCamera flag on
        // every V press.
        hJump = FindObjectOfType<HyperSpaceJump>();

        //Focus on the camera object
        camT = transform;
        camT.gameObject.SetActive(true);
        camManager = FindObjectOfType<CameraManager>();

        camChange = 1;

    }

    private void FixedUpdate()
    {

        changeCameraPos();

    }

    // Update is called once per frame
    void Update()
    {

        //Change to Fix Camera position behind the target
        if (Input.GetKeyDown(KeyCode.V) && hJump.enableCamera)
        {
            
            // Cycles through the modes in the order 1, 2, 3, 4, 5 and back to 1.
            camChange++;

            if(camChange > 5)
                camChange = 1;

            if(camChange == 5)
            {

                // On an object that has a TargetLockOnSystem, the mode still advances but no
                // camera switch is requested.
                if (GetComponent<TargetLockOnSystem>() != null)
                    return;

                camManager.cExhibit("FixedCamera");

                return;

            }

            if (GetComponent<TargetLockOnSystem>() != null)
                return;

            // Modes 1 to 4 show FollowCamera here, and modes 2 to 4 request it again on every
            // physics step.
            camManager.cExhibit("FollowCamera");

        }

    }

    void changeCameraPos() {

        Vector3 newPos = Vector3.zero;

        switch (camChange) {

            case 1:            //Position behind the target

                 newPos = new Vector3(cX, cY, cZ);

                SmoothFollow(newPos);

                // Written on every physics step, so it overrides the value that
                // CameraManager.Start seeded.
                CameraManager.camIndex = 0;


                break;

            case 2:        //Front-Right

                 // Offsets are in the target's local space: 12.5 to the right, about 2 up and 100
                 // ahead of the ship.
                 newPos = new Vector3(12.5f, 2.01f, 100f);

                Follow(newPos);

                CameraManager.camIndex = 0;

                camManager.cExhibit("FollowCamera");

                break;

            case 3:    //Front-Left

                 newPos = new Vector3(-22.5f, 2.01f, 100f);

                Follow(newPos);

                CameraManager.camIndex = 0;

                camManager.cExhibit("FollowCamera");


                break;

            case 4:    //Front

                 newPos = new Vector3(0f, 5.01f, 150f);

                Follow(newPos);

                CameraManager.camIndex = 0;

                camManager.cExhibit("FollowCamera");

                break;

            case 5:     //Top-Down view of the target
                
                // The camera's position is not updated in mode 5, so it stays where the last mode
                // left it.
                CameraManager.camIndex = 1;

                break;

            default:
                break;

        }

    }

    /// <summary>
    /// Multiplying by target.rotation turns the offset with the ship: a target yawed 90° turns (0,
    /// 0, 100) into (100, 0, 0) before it is added to target.position.
    /// </summary>
    void SmoothFollow(Vector3 defaultDistance) {

        //calculate the transition position
        Vector3 targetPosition = target.position + target.rotation * defaultDistance;

        //y - look at position adjust
        targetPosition.y -= cLK;

        //target cam's new position with linear interpolation
        Vector3 newPos = Vector3.Lerp(camT.position, targetPosition, slp * Time.deltaTime);

        //update the position of the camera relative to the target
        camT.position = newPos;

        //rotate cam to face the target at every moment
        Quaternion l = Quaternion.LookRotation(target.position - camT.position, target.up);
        // Passing target.up as the up vector makes the camera roll together with the ship.
        camT.rotation = l;

    }

    /// <summary>
    /// Works like SmoothFollow but without the cLK vertical adjustment.
    /// </summary>
    void Follow(Vector3 defaultDistance)
    {

        //calculate the transition position
        Vector3 targetPosition = target.position + target.rotation * defaultDistance;

        //target cam's new position with linear interpolation
        Vector3 newPos = Vector3.Lerp(camT.position, targetPosition, slp * Time.deltaTime);

        //update the position of the camera relative to the target
        camT.position = newPos;

        //rotate cam to face the target at every moment
        Quaternion l = Quaternion.LookRotation(target.position - camT.position, target.up);
        camT.rotation = l;

    }

}
