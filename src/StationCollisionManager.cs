/*
 * Switches a station between two modes by the player's distance from it. Start caches the station
 * transform, publishes it to the shared data asset, finds the floating origin, the star and the
 * orbit script, and records the colliders near the station. FixedUpdate publishes the station
 * transform each step. It then uses the swap flag to change mode once per crossing of 10000 units,
 * and the hold flag to fire a pirate spawn and a light switch once per crossing of 450 units.
 */
using UnityEngine;

public class StationCollisionManager : MonoBehaviour {

    // create at start determining what grid we are on ( x- y - z ).
    // set coliders accordinly

    [SerializeField]
    private GameObject starMove;
    [SerializeField]
    private gDataSystem dataSystem;
    [SerializeField]
    private gStringMemory gMemory;
    [SerializeField]
    public gStringFunction stringFunction;
    [SerializeField]
    private SpaceStationData data;
    [SerializeField]
    private SpawnManager spawn;
    [SerializeField]
    private TTSpeechData speakData;

    public float radius;
    Transform spaceStation;
    SpaceStationOrbit stationOrbit;
    
    Transform stationT;
    FloatingOrigin fOrigins;
    bool swap;
    bool hold;


    Collider[] stationColliders;

	void Start () {
        
        stationT = this.transform;
        dataSystem.spaceStationTransform = stationT;

        fOrigins = FindObjectOfType<FloatingOrigin>();
        // Replaces any star set in the Inspector with the object tagged Star.
        starMove = GameObject.FindGameObjectWithTag("Star");

        stationOrbit = FindObjectOfType<SpaceStationOrbit>();

        // The collider list is fixed here; colliders that appear near the station later are never
        // toggled.
        stationColliders = Physics.OverlapSphere(this.transform.position, 575f);

        // With swap false, nothing changes until the player is first seen beyond 10000 units; that
        // step enables the star, floating origin and orbit and flips the colliders.
        swap = false;
        hold = true;
    }

    void FixedUpdate()
    {
        data.setTransform(this.transform.position, this.transform.rotation, this.transform.localScale);
        

        Vector3 playerLocation = dataSystem.PlayerLocationV3;
        Vector3 stationLocation = stationT.transform.position;

        float distance = Vector3.Distance(playerLocation, stationLocation);

               
        // change state to map to fixed origin
        if (distance < 10000.0f && swap == true)
        {
            swap = false;
            switchMeshCollider();
            starMove.SetActive(false);

            fOrigins.enabled = false;
            stationOrbit.enabled = false;
            speakData.textInput = Message();
            hold = true;

        }else if( distance > 10000.0f && swap == false)

        {
            swap = true;
            switchMeshCollider();
            starMove.SetActive(true);
            fOrigins.enabled = true;
            stationOrbit.enabled = true;
          
        }

        // SwitchLite runs once on entering 450 units and once on leaving, and the pirate spawn
        // runs only on entering.
        if (distance < 450.0f && hold == true)
        {
            hold = false;


            spawn.spawnDestroy("PirateShipA", 1.0f);
            SunLite.SwitchLite();

        }else if(distance > 450.0f && hold == false)
        {
            hold = true;
            SunLite.SwitchLite();

        }
    }

    private string Message()
    {
        // Takes the first comma-separated part of global string 182 as the planet name;
        // iStringSplit always returns at least one element.
        string[] name = stringFunction.iStringSplit(gMemory.iGlobalStringGet(182), ",");

        // The int overload of Random.Range excludes its upper bound, so the bay number is 0 to 9.
        int landingBay = Random.Range(0, 10);

        string strTest = "<Incomming Messages - Commander Report> ";
        strTest += "This is ";
        strTest += "the Orbiting Space Station for ";
        strTest += "the planet " + name[0] + ". Your ";
        strTest += "current vector has ";
        strTest += "voilated our authorised space ";
        strTest += "and you must stop ";
        strTest += "now to negotiate your position. ";
        strTest += "If you wish to come ";
        strTest += "aboard you must remove ";
        strTest += "your Shield. Proceed to ";
        strTest += "Landing Bay " + landingBay + " or, ";
        strTest += "You must leave now ";
        strTest += "or we will begin to deploy ";
        strTest += "our weapons. Have a Nice Stay. ";
        strTest += "</ End Message >";

        return strTest;
    }

    void switchMeshCollider()
    {
        // Flips each collider's enabled state rather than setting it, so the result depends on how
        // many swaps have happened; the collider named DoorRB is left alone.
        foreach (Collider collider in stationColliders)
        {
            if (collider.name != "DoorRB")
                collider.enabled = !collider.enabled;
        }
    }

}
