/*
 * Opens or closes the parent's door animation as the player's distance from this collider crosses
 * proximity. isRunning being true means the door is closed, so each animation plays once per
 * crossing rather than on every frame.
 */
using UnityEngine;

public class DoorControl : MonoBehaviour
{

    [Header("Door Open/Close Animation")]
    //data controller for distances and player location
    [SerializeField]
    gDataSystem data;

    [SerializeField]
    bool isRunning;

    Animation theDoor;
    Collider doorCol;

    [SerializeField]
    float proximity = 100f;

    // Use this for initialization
    void Start()
    {

        theDoor = GetComponentInParent<Animation>();
        doorCol = GetComponent<Collider>();
        // Starting as false means the first frame with the player out of range plays DoorClose.
        isRunning = false;

    }

    // Update is called once per frame
    void Update()
    {

        float distance = Vector3.Distance(data.PlayerLocationV3, doorCol.transform.position);

        // Outside range the door closes and the collider blocks again; a distance exactly equal to
        // proximity changes nothing.
        if (distance > proximity && isRunning == false)
        {

            theDoor.Play("DoorClose");
            doorCol.enabled = true;
            isRunning = true;

        }
        else if (distance < proximity && isRunning == true)
        {

            theDoor.Play("DoorOpen");
            doorCol.enabled = false;
            isRunning = false;

        }

    }

}
