/*
 * Drives a hyperspace jump once another script writes HJScript into global slot 50. A portal
 * marker on the radar panel is placed at a random angle on a circle of radius 65000 around the
 * star, and each frame the player's distance to it is measured. Coming within 2000 units starts
 * the jump: camera and video are chosen by camera index, the warp sound starts, and target planet
 * data is copied into slots. While the jump timer runs down, the speed and fuel slots are changed
 * every frame. When it reaches zero the jump ends, position slots are updated and, unless fuel was
 * low, the market economy and planets are rebuilt.
 */
using System;
using UnityEngine;

public class HyperSpaceJump : MonoBehaviour {
    [SerializeField] 
    private GameObject RedRectal;
    [SerializeField] 
    private GameObject RadarPortal;
    [SerializeField]
    private GameObject RadarPanel;
    [SerializeField] 
    private CameraManager camManager;
    public gStringFunction stringFunction;
    public gStringMemory stringMemory;
    public gMathFunctions mathFunctions;
    public gDataSystem dataSystem;
    public CreatePlanetSystem creatPlanets;
    public MarketGenerateEconomy genEconomy;
    public float speed = 2.0f;
    public GameObject playerShip;
    [HideInInspector]
    public bool enableCamera;
    private GameObject RadarPort;
    /// <summary>
    /// Jump state. tJump is the remaining jump time in hundredths of a second, with -1 meaning
    /// idle. jumpD comes from slot 185 and fuel is a copy of slot 186.
    /// </summary>
    [Serializable]
    public class HSJData
    {
        public float degrees;
        public int planet;
        public int timer;
        public float tJump;
        public float jumpD;
        public float fuel;

        public HSJData()
        {
            this.degrees = 0;
            this.planet = 0;
            this.timer = 15;
            this.tJump = -1;
            this.fuel = 0;
        }
    }
    public HSJData hsJump = new HSJData();
    private SoundManager soundManager;
    private VideoManager videoManager;
    public TTSpeechData speakData;
	public GameManager gameManager;
	/// <summary>
	/// initalize keeps a jump running, boolJump stays true until the portal is reached, and hold
	/// lets the info text be built just once per jump.
	/// </summary>
	private bool initalize;
    private bool boolJump;
    private bool hold;
    // Sound Frequency Tester
    private float freq;
    /// <summary>
    /// Remembers the last frequency sent, so the sound manager is called only when the value
    /// changes.
    /// </summary>
    private float prefreq;
    
    // Start is called before the first frame update
    void Start()
    {
        initalize = false;
        stringMemory.iGlobalStringSet("Radar", 49);
        soundManager = FindObjectOfType<SoundManager>();
        videoManager = FindObjectOfType<VideoManager>();
        // The warp loop starts silent; its volume is raised when a jump begins.
        soundManager.aVolumeSet("WarpLoop", 0);
        // Sound Frequency Tester
        freq = 0.0f;
        prefreq = -1.0f;
        enableCamera = true;
    }

    void Update()
    {
        // The initalize check makes this run once per request. deintialize clears the flag at the
        // end, so a later HJScript in slot 50 starts a new jump.
        if (stringMemory.iGlobalStringGet(50) == "HJScript" && !initalize)
        {
            initalize = true;
            boolJump = true;
            hold = true;
            Radar.hold = true;
            stringMemory.iGlobalStringSet("Radar", 49);
            Initializing();
        }

        if (initalize)
        {
            MainUpdate();
        }
    }

    private void Initializing()
    {
        createPortal();
        RadarPort.SetActive(true);
        hsJump.degrees = 0;
        hsJump.planet = 0;
        hsJump.timer = 15;
        hsJump.tJump = -1;
        hsJump.jumpD = stringMemory.iGlobalStringGetFloat(185);
        // Example: a jump distance of 5 gives 2880, which at 100 per second lasts about 28.8
        // seconds once the jump starts.
        hsJump.tJump = 576*hsJump.jumpD;
        freq = 0;
        soundManager.aFrequencySet("WarpLoop", 0.00f);
        float Fminimum = 1;
        float Fmaxmum = 359;
        // The random angle is drawn once per jump and then held fixed.
        float degrees = mathFunctions.iFloatRand(Fminimum, Fmaxmum);
        hsJump.degrees = degrees;
    }

    private void createPortal()
    {
        if (RadarPort == null)
        {
            // Created only on the first jump and reused afterwards.
            RadarPort = Instantiate(RadarPortal, RadarPanel.transform);
            
            RadarPort.transform.SetParent(RadarPanel.transform, false);
        }
    }

    private void MainUpdate()
    {
        // The angle stays fixed during a jump, so the portal moves only if the star location
        // changes.
        Vector3 myXZ = orbitPathV(dataSystem.StarLocationV3, 65000f, hsJump.degrees);
        RadarPort.transform.position = myXZ;
        float tDistance = trackingCoOrds(myXZ);
        
        if (tDistance < 2000 && boolJump)
        {
            stringMemory.iGlobalStringSet("HidePlanet", 50);
            stringMemory.iGlobalStringSet("noRadar", 49);
            enableCamera = false;
            
            // Only camera indices 0 and 1 get a jump view and video; any other index skips both.
            if(CameraManager.camIndex == 0)
            { 
                camManager.cExhibit("FollowCamera");
                videoManager.vPlay("HyperJumpFollow");
            }
            else if (CameraManager.camIndex == 1)
            {
                camManager.cExhibit("FixedCamera");
                videoManager.vPlay("HyperJumpFixed");
            }
            // Sound
            soundManager.aPlay("WarpLoop");
            soundManager.aVolumeSet("WarpLoop", 0.9f);
            boolJump = false;
            // Copies the target planet data before hyperJump starts counting down.
            saveGMemory();
			// Slot 160 records whether pirates operate at the destination; the commander log reads
			// it for its warning.
			if (gameManager.PirateControl() == "Pirate")
			{
				stringMemory.iGlobalStringSet("Pirate", 160);
			}
			else
			{
				stringMemory.iGlobalStringSet("none", 160);
			}

		}
        else if (!boolJump)
        {
            hyperJump();

            //Sound Frequency Updater
            if (freq < 2.6f && freq > -0.01)
            {
                freq += 0.0033f;
            }

            if (freq != prefreq)
            {
                soundManager.aFrequencySet("WarpLoop", freq);
                prefreq = freq;
            }
            
        }
    }

    /// <summary>
    /// Returns the straight-line distance from portal to player. When slot 130 is ON, it also
    /// writes a one-time info block to slot 9.
    /// </summary>
    private float trackingCoOrds(Vector3 portalLocation) 
    {
        Vector3 playerLocation = dataSystem.playerLocationV3;
        float tDistance = Vector3.Distance(portalLocation, playerLocation);
        string info = string.Empty;
        if (stringMemory.iGlobalStringGet(130) == "ON")
        {
            if (hold)
            {
                info = "HYPER SPACE ENTRY INFORMATION:";
                info += "\n\nHyper Space X: " + portalLocation.x;
                info += "\nHyper Space Z: " + portalLocation.z;
                info += "\nDist to portal> " + stringFunction.iStringFromFloat(tDistance);

                info += "\nSystem Name. " + stringMemory.iGlobalStringGet(196);
                info += "\nJump Time " + stringFunction.iStringFromFloat(hsJump.tJump);
                info += "\nJump Distance " + stringFunction.iStringFromFloat(hsJump.jumpD);
                info += "\n";
                
                stringMemory.iGlobalStringSet(info, 9);
                hold = false;
            }
            // info is non-empty only on the frame it is built, so a waiting t2s request is
            // replaced with it only then.
            if (speakData.textInput == "t2s" && info != string.Empty) 
            { 
                speakData.textInput = info; 
            }
        }
        return tDistance;
    }

    private Vector3 orbitPathV(Vector3 oV, float oR, float deg)
    {
        // Only X and Z are offset from the star, and Y is fixed at 0.
        float X = oV.x + (oR * mathFunctions.iFloatSin(deg));
        float Z = oV.z + (oR * mathFunctions.iFloatCos(deg));
        Vector3 myVector3 = new Vector3(X, 0.0f, Z);
        return myVector3;
    }

    private void hyperJump()
    {
        hsJump.fuel = stringMemory.iGlobalStringGetFloat(186);
        bool lowFuel = false;
        
        // At 2 fuel or less the timer is forced to 1 every frame. The jump then ends as soon as
        // one frame's decrement reaches zero, and it skips the new position, market and planets.
        if (hsJump.fuel <= 2.0f)
        {
            hsJump.tJump = 1;
            lowFuel = true;
        }
        
        // Once tJump is -1 this does nothing. deintialize has by then cleared initalize, so
        // MainUpdate stops being called.
        if (hsJump.tJump > 0)
        {
            hsJump.tJump -= Time.deltaTime * 100f;
            if (hsJump.tJump <= 0)
            {
                hsJump.tJump = -1;
                // Sound
                soundManager.aStop("WarpLoop");
                soundManager.aPlay("WarpEnd");
                soundManager.aVolumeSet("WarpEnd", 0.9f);
                if (CameraManager.camIndex == 0)
                {
                    videoManager.vStop("HyperJumpFollow");
                }
                else if (CameraManager.camIndex == 1)
                {
                    videoManager.vStop("HyperJumpFixed");
                }
                deintialize(lowFuel);
                if (lowFuel == false)
                {
                    genEconomy.Market();
                    creatPlanets.buildPlanets();
                }
            }
            
            // This also runs on the final frame, when tJump is -1, which adds 0.1 to the speed.
            tempSpeedControl();
        }
    }
    
    private void tempSpeedControl()
    {
        float current_speed = stringMemory.iGlobalStringGetFloat(8);
        // Example: with tJump at 2880 the speed drops by 288 in that frame, and the result is
        // floored at -272.
        float fSpeed = current_speed - (hsJump.tJump * 0.1f);
        if (fSpeed <= -272)
        {
            fSpeed = -272;
        }
        stringMemory.iGlobalStringSet("" + fSpeed, 8);
        // Fuel
        float f_fuel = stringMemory.iGlobalStringGetFloat(134);
        //  Fuel usage
        float ffuel = f_fuel - 1000;
        // Slot 134 drops by 1000 only while the new speed is above 0; otherwise it is set to 0.
        if (fSpeed <= 0)
        {
            ffuel = 0;
        }
        stringMemory.iGlobalStringSet("" + ffuel, 134);
    }
    private void deintialize(bool lowFuel)
    {
        // On a normal jump, slot 182 becomes planet,x,z from ValueObject entries 1 and 2, and slot
        // 179 gets the same plus the colony data, which is also copied from 192 to 194.
        if (lowFuel == false)
        {
		    string curPlanet = stringMemory.iGlobalStringGet(196);
		    string x = "" + dataSystem.ValueObject[1];
		    string z = "" + dataSystem.ValueObject[2];
		    stringMemory.iGlobalStringSet(curPlanet + "," + x + "," + z, 182);
		    //Colony
		    string myColonyData = stringMemory.iGlobalStringGet(192);
		    stringMemory.iGlobalStringSet("" + myColonyData, 194);
		    // Set Position in Hyperspace
		    stringMemory.iGlobalStringSet("" + curPlanet + "," + x + "," + z + "," + myColonyData, 179);
		    if (CameraManager.camIndex == 0)
		    {
			    videoManager.vStop("HyperJumpFollow");
		    }
		    else if (CameraManager.camIndex == 1)
		    {
			    videoManager.vStop("HyperJumpFixed");
		    }
        }
		// These resets run even after a low-fuel jump, ending the sequence so a new HJScript can
		// start another.
		dataSystem.ValueObject[0] = 1;
		stringMemory.iGlobalStringSet("noPortal", 49);
		stringMemory.iGlobalStringSet("", 48);
		initalize = false;
        enableCamera = true;
    }

    /// <summary>
    /// Slot 195 holds a planet number that selects the record in slot 255 + number. Fields 6 and 0
    /// and the last field go to slots 172, 183 and 173, so the record needs at least seven fields.
    /// </summary>
    void saveGMemory()
    {
        int rPlanetNo = stringMemory.iGlobalStringGetInt(195);
        string pData = stringMemory.iGlobalStringGet(255 + rPlanetNo);
        string[] iArray = stringFunction.iStringSplit(pData, ",");
        if (iArray.Length > 0)
        {
            stringMemory.iGlobalStringSet(iArray[6], 172);
            stringMemory.iGlobalStringSet(iArray[0], 183);
            stringMemory.iGlobalStringSet("" + iArray[iArray.Length - 1], 173);
        }
    }
}
