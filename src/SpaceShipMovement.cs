/*
 * Flies the player's ship from the keyboard and input axes. Update reads the engine state in
 * string-memory slot 130. While that state is not END, Return toggles the engine and S toggles the
 * shield. While the engine is on, Update turns the ship, applies thrust, winds up the machine
 * sound and calls the combat system's PlayerShoot. Much of the state is exchanged with other code
 * through numbered gStringMemory slots, such as speed in 134 and 132, hyperjump flags in 48 and
 * 50, and hull temperature in 8. Each frame the ship's transform is also published to gDataSystem
 * and, near the star, hull temperature is updated.
 */
using UnityEngine;

public class SpaceShipMovement : MonoBehaviour 
{
	[SerializeField]
	private Thruster[] thruster;

	public gStringMemory stringMemory;
	public gMathFunctions mathFunctions;
	public gDataSystem dataSystem;
	public SpaceShipData data;
	public Rigidbody SolStarRB;
	public Transform SolStarT;
	public TTSpeechData speakData;
	public SoundManager soundManager;
	public float movementSpeed;

	[SerializeField]
	private float turnSpeed = 164f;
	/// <summary>
	/// keyDelay and repeat are debounce timers that count down with frame time and park at -1; a
	/// key is accepted only while its timer is below 0.
	/// </summary>
	private float keyDelay = -1f;
	private float tDelay = 8f;
	private float repeat = -1;
	private PlayerCombatSystem combat;

	// Components
	private Transform spaceCraftT;
	private Rigidbody spaceCraftRB;
	private MeshRenderer[] shipRend;
	private GameObject shield;

	// Switches
	private bool SwitchShowHide;
	private bool engineOff;
	private bool xRocketOff;
	private bool yRocketOff;
	private bool zRocketOff;
	private float prevTemp,
	// Thruster
	 slow,
	 hover;
	private Vector3 decelV, lastPosition,targetV, lastPos;
	// Game physics
	private float multi, height, speed, pitch, yaw, roll, freq,machineFreq,
	prefreq,preMachine, setfreq, hullTemp;


	void Awake()
	{
		// The renderers must reach RetroRockets before HideCone below, which switches them through
		// it.
		shipRend = GetComponentsInChildren<MeshRenderer>();
		RetroRockets.CreateRender(shipRend);

		spaceCraftT = this.transform;
		spaceCraftRB = this.GetComponent<Rigidbody>();
		shield = GameObject.FindWithTag("ShieldMesh");

		pitch = 0;
		yaw = 0;
		roll = 0;

		// pitch, yaw and roll are zero here, so the ship starts at the origin.
		spaceCraftT.position = new Vector3(pitch, yaw, roll);

		movementSpeed = 0;
		HideCone();
		stringMemory.iGlobalStringSet("OFF", 130);
		dataSystem.playerLocationV3 = spaceCraftT.position;
		dataSystem.PlayerTransform = spaceCraftT;
		
		xRocketOff = true;
		yRocketOff = true;
		zRocketOff = true;
		engineOff = true;
		SwitchShowHide = false;

		freq = 0f;
		prefreq = -1f;

		machineFreq = 0f;
		preMachine = -1f;
		setfreq = 0;

		soundManager = FindObjectOfType<SoundManager>();

		// Spoken messages elsewhere are written only while textInput is "t2s"; this welcome is
		// written whenever it isn't.
		if (speakData.textInput != "t2s")
		{
			speakData.textInput = "Welcome Commander.";
		}

		combat = GetComponentInChildren<PlayerCombatSystem>();
		// Slot 48 must later read HyperJumpSet for Shift+H to start a jump, so clearing it leaves
		// the jump unarmed.
		stringMemory.iGlobalStringSet(string.Empty,48);
	}

	void Start()
	{
		// The shield mesh, found by its tag in Awake here and in CollisionManager, starts as slot 7 has it; S then flips both.
		shield.SetActive(stringMemory.iGlobalStringGet(7) == "Shield On");
	}

	void Update()
	{
		// Slot 130 is written ON or OFF by engineControls; END blocks all controls.
		string safe = stringMemory.iGlobalStringGet(130);

		if (safe != "END")	// To stop problems if game is over
		{
			engineControls(safe);
		}

		if (engineOff == false &&  safe != "END")
		{
			float distance = stringMemory.iGlobalStringGetFloat(138);

			Turn(distance);
			Thrust(distance);
			machineControl(setfreq);
			combat.PlayerShoot();
		}

		if (repeat > 0)
		{
			// Example: repeat is set to 60 and drops by 100 per second, so the next Return or S
			// press is accepted about 0.6 s later.
			repeat -= 100 * Time.deltaTime;
			if (repeat <= 0)
			{
				repeat = -1;
			}
		}

		dataSystem.PlayerLocationV3 = spaceCraftT.position;
		dataSystem.PlayerTransform = spaceCraftT;

		// Hull temperature is tracked only while slot 50 isn't HidePlanet, using the distance to
		// the star location held in gDataSystem.
		if (stringMemory.iGlobalStringGet(50) != "HidePlanet")
		{
			float lDist = mathFunctions.iVectorLength(dataSystem.playerLocationV3 - dataSystem.starLocationV3);

			if (safe != "END") // To stop problems if game is over
			{
				HullTempature(lDist, spaceCraftT.position);
			}
		}
	}

	void engineControls(string endGame)
	{
		if (Input.GetKey(KeyCode.Return) && repeat <0 )
		{	
			if (engineOff == true)
			{
				engineOff = false;
				stringMemory.iGlobalStringSet("ON", 130);
				soundManager.aPlay("machine_1");
				soundManager.aVolumeSet("machine_1", 0.02f);
				soundManager.aPlay("EngineLoop");
				soundManager.aVolumeSet("EngineLoop",0.3f);
				soundManager.aVolumeSet("RetroRockets", 1.0f);
				// setfreq is the amount machineControl adds to the machine sound's frequency each
				// frame.
				setfreq = 0.0066f;
			
				if (speakData.textInput == "t2s")
				{
					speakData.textInput = "Engine on.";
				}

				// Slot 9 is written only when empty, so an earlier message there is not
				// overwritten.
				if (stringMemory.iGlobalStringGet(9) == string.Empty)
				{
					stringMemory.iGlobalStringSet("Engine on.", 9);
				}

			}
			else
			{
				engineOff = true;
				stringMemory.iGlobalStringSet("OFF", 130);
				soundManager.aStop("machine_1");
				// Restarting the engine winds the machine sound up from 0.01, since machineControl
				// runs only while the engine is on.
				machineFreq = 0.01f;
				preMachine = -1f;
				setfreq = 0.0066f;

				if (endGame != "END" )	// To stop problems if game is over
				{
					speakData.textInput = "Engine off.";
				}

				if (stringMemory.iGlobalStringGet(9) == string.Empty)
				{
					stringMemory.iGlobalStringSet("Engine Off.", 9);
				}
			}

			repeat = 60;
		}

		if (Input.GetKey(KeyCode.S) && repeat < 0)
		{
			// The shield turns on whenever slot 7 holds anything other than Shield On, including
			// an empty slot.
			bool shieldOn = stringMemory.iGlobalStringGet(7) != "Shield On";
			stringMemory.iGlobalStringSet(shieldOn ? "Shield On" : "Shield Off", 7);
			shield.SetActive(shieldOn);
			repeat = 60;
		}
	}

	void machineControl(float setting)
	{
		// Example: from 0 with a setting of 0.0066, the frequency stops rising after 143 frames at
		// about 0.944; the step is per frame, so the wind-up time depends on frame rate.
		if (machineFreq < 0.94f && machineFreq > -0.01)
		{
			machineFreq += setting;
		}
		if (machineFreq != preMachine)
		{
			soundManager.aFrequencySet("machine_1",machineFreq);
			preMachine = machineFreq;
		}
	}

	void Turn(float distance)
	{
		// These locals shadow the fields of the same names.
		float yaw = 0;
		float pitch = 0;
		float roll = 0;

		// Example: turnSpeed 164, a 0.02 s frame and full axis input give -3.28 degrees that
		// frame; the sign is inverted from the axis.
		pitch -= turnSpeed * Time.deltaTime * Input.GetAxis("Pitch");
		yaw -= turnSpeed * Time.deltaTime * Input.GetAxis("Yaw");
		roll -= turnSpeed * Time.deltaTime * Input.GetAxis("Roll");

		if (pitch != 0)
		{
			spaceCraftT.transform.Rotate(new Vector3(pitch,0,0));

			// Negative pitch lights the top pair of rockets and positive pitch the bottom pair;
			// the sound starts only on the frame the axis becomes active.
			if (pitch < 0)
			{	
				if (xRocketOff == true)
				{
					soundManager.aPlay("RetroRockets");
				}
				xRocketOff = false;
				RetroRockets.switchRenderer("retroRocketTL",true);
				RetroRockets.switchRenderer("retroRocketTR",true);

			}

			if (pitch > 0)
			{	
				if (xRocketOff == true)
				{
					soundManager.aPlay("RetroRockets");
				}
				xRocketOff = false;
				RetroRockets.switchRenderer("retroRocketBR",true);
				RetroRockets.switchRenderer("retroRocketBL",true);
			}

		}

		else if (xRocketOff == false)
		{
			// On release, all four pitch flames go out and the sound stops once, because
			// xRocketOff is set again.
			RetroRockets.switchRenderer("retroRocketBL",false);
			RetroRockets.switchRenderer("retroRocketBR",false);
			RetroRockets.switchRenderer("retroRocketTL",false);
			RetroRockets.switchRenderer("retroRocketTR",false);
			soundManager.aStop("RetroRockets");
			xRocketOff = true;
			pitch =0;
		}

		if (yaw !=0)
		{
			spaceCraftT.transform.Rotate(new Vector3(0,yaw,0));
			if (yaw < 0)
			{
				if (yRocketOff == true)
				{
					soundManager.aPlay("RetroRockets");
				}
				yRocketOff = false;
				RetroRockets.switchRenderer("retroRocketSTL",true);
				RetroRockets.switchRenderer("retroRocketSBL",true);
				
			}

			if (yaw > 0)
			{
				if (yRocketOff == true)
				{
					soundManager.aPlay("RetroRockets");
				}
				yRocketOff = false;
				RetroRockets.switchRenderer("retroRocketSTR",true);
				RetroRockets.switchRenderer("retroRocketSBR",true);
			}
		}
		else if (yRocketOff == false)
		{
			RetroRockets.switchRenderer("retroRocketSTL",false);
			RetroRockets.switchRenderer("retroRocketSBL",false);
			RetroRockets.switchRenderer("retroRocketSTR",false);
			RetroRockets.switchRenderer("retroRocketSBR",false);
			FindObjectOfType<SoundManager>().aStop("RetroRockets"); 
			yRocketOff = true;
			yaw = 0;
		}

		if (roll != 0)
		{
			spaceCraftT.transform.Rotate(0,0,roll);
			// Roll shares the pitch flame renderers: positive roll lights TR with BL, and negative
			// roll lights TL with BR.
			if (roll > 0)
			{
				if (zRocketOff == true)
				{
					FindObjectOfType<SoundManager>().aPlay("RetroRockets");
				}
				zRocketOff = false;
				RetroRockets.switchRenderer("retroRocketTR",true);
				RetroRockets.switchRenderer("retroRocketBL",true);
			}

			if (roll < 0)
			{
				if (zRocketOff == true)
				{
					FindObjectOfType<SoundManager>().aPlay("RetroRockets");
				}
				zRocketOff = false;
				RetroRockets.switchRenderer("retroRocketTL",true);
				RetroRockets.switchRenderer("retroRocketBR",true);
			}
			else
			{
				spaceCraftT.transform.Rotate(this.pitch,this.yaw,this.roll);
			}
		}
		else if (zRocketOff == false)
		{
			RetroRockets.switchRenderer("retroRocketBL",false);
			RetroRockets.switchRenderer("retroRocketBR",false);
			RetroRockets.switchRenderer("retroRocketTL",false);
			RetroRockets.switchRenderer("retroRocketTR",false);
			FindObjectOfType<SoundManager>().aStop("RetroRockets");
			zRocketOff = true;
		}
	}

	void Thrust(float distance)
	{
		if (Input.GetAxis("Forward") > 0)
		{
			// slow adds up to 10 extra units of speed, rising by one per frame while Forward is
			// held and dropping to 0 on release.
			slow ++;

			if (slow > 10)
			{
				slow = 10;
			}
			foreach (Thruster t in thruster)
			{	
				t.Intensity(Input.GetAxis("Forward"));
				ShowCone();
			}

			SwitchShowHide = true;
		}
		else if (SwitchShowHide == true)
		{
			HideCone();
			SwitchShowHide = false;
			slow = 0;
		}

		if (Input.GetKey(KeyCode.KeypadPlus) && keyDelay < 0)
		{
			// Example: from rest, one press gives 1 × 2.05 = 2.05, then 5.125, 12.8 and so on,
			// each capped at data.maxThrust.
			multi = 2.5f;
			if (movementSpeed <= 0)
			{
				movementSpeed = 1;
				multi = 2.05f;
			}
			movementSpeed = movementSpeed * multi;
			if (movementSpeed > data.maxThrust)
			{
				movementSpeed = data.maxThrust;
			}
			soundManager.aVolumeSet("EngineLoop",0.5f);
			ShowCone();
			// keyDelay 30 drops by 150 per second, so keypad steps repeat about every 0.2 s while
			// the key is held.
			keyDelay = 30;
			stringMemory.iGlobalStringSet(string.Empty + movementSpeed, 134);
		}
		else if (Input.GetKey(KeyCode.KeypadMinus) && keyDelay < 0)
		{
			multi = 0f;
			// Example: 2050 drops to 1050, then 950 and down in steps of 100; a result below zero
			// is clamped to 0, and the cones and engine loop go silent.
			if (movementSpeed >= 2000f)
			{
				movementSpeed -= 1000f;
			}
			else
			{
				movementSpeed -= 100f;
			}
			if (movementSpeed < 0)
			{
				movementSpeed = 0;
				HideCone();
				soundManager.aVolumeSet("EngineLoop",0f);
			}
			keyDelay = 30;
			stringMemory.iGlobalStringSet(string.Empty + movementSpeed, 134);
		}
		else
		{
			foreach (Thruster t in thruster)
			{
				t.Intensity((movementSpeed * 0.033f));
			}
		}

		if (freq != prefreq)
		{
			prefreq = freq;
			soundManager.aFrequencySet("EngineLoop", freq);
		}

		if (stringMemory.iGlobalStringGet(50) == "HidePlanet" )
		{
			// In this mode the speed comes from the text in slot 134, which the keypad branches
			// also write.
			movementSpeed = stringMemory.iGlobalStringGetFloat(134);
		}

		if ((movementSpeed + slow + hover) > 0)
		{
			// Example: a speed of 1000 gives an engine-loop frequency of 1000 × 0.0075 × 0.0075 =
			// 0.05625.
			freq = movementSpeed * 0.0075f * 0.0075f ;
			
			// decelV keeps the position of the last moving frame; when stopped without gravity,
			// the ship is pinned there.
			decelV = spaceCraftT.position;

			spaceCraftRB.velocity = spaceCraftT.forward * (movementSpeed + slow + hover);

			// Measures how far SolStarT moved since the last call, per second, and writes the
			// result to slot 132.
			speed = Speed(SolStarT);
			stringMemory.iGlobalStringSet(string.Empty + speed, 132);
		}
		else
		{
			if (GravityBody.GravityForce() == false) 
			{
				 spaceCraftT.position = decelV;

				slow = 0;
				hover =0;
			}

			if (freq > -0.01)
			{
				freq = (movementSpeed * 0.0001f) ;
			}
		}

		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.H) && keyDelay < 0)
		{	// H

			// Shift+H starts a hyperjump only when slot 48 holds HyperJumpSet, by writing HJScript
			// to slot 50; the delay of 40 then blocks the keys for about 0.27 s.
			if (stringMemory.iGlobalStringGet(48) == "HyperJumpSet")
			{
				stringMemory.iGlobalStringSet("HJScript", 50);	// Start Hyperjump
				soundManager.aVolumeSet("machine_1", 0.05f);
				soundManager.aPlay("machine_1");
			}

			keyDelay = 40;
		}
		else if (Input.GetKey(KeyCode.H))
		{
			// Plain H raises hover by 0.1 per frame up to 2, lifting the ship along its local up
			// and adding to the next frame's forward velocity.
			hover += 0.1f;
			if (hover > 2)
			{
				hover = 2;
			}
			spaceCraftT.position += this.transform.up * hover * Time.deltaTime;
		}
		else
		{
			hover = 0f;
		}

		if (keyDelay > 0)
		{
			float time = 150f;
			keyDelay -= time  * Time.deltaTime;

			if (keyDelay <= 0)
			{
				keyDelay = -1f;
			}
		}

	}

	float Speed(Transform objTrans)
	{
		// On the first call lastPos is the zero vector, so the first value is the object's
		// distance from the origin divided by the frame time.
		float speed = (Vector3.Distance(objTrans.position, lastPos) / Time.deltaTime);

		lastPos = objTrans.position;

		return speed;
	}

	public void ShowCone()
	{
		RetroRockets.switchRenderer("exConeTop", true);
		RetroRockets.switchRenderer("exConeLeft", true);
		RetroRockets.switchRenderer("exConeRight", true);
	}

	public void HideCone()
	{
		RetroRockets.switchRenderer("exConeTop", false);
		RetroRockets.switchRenderer("exConeLeft", false);
		RetroRockets.switchRenderer("exConeRight", false);
	}

	void HullTempature(float lDist, Vector3 pVector)
	{
		// Nothing here runs beyond 900000 units from the star, including the tDelay countdown.
		if (lDist < 900000)
		{
			float hullInsulation = stringMemory.iGlobalStringGetFloat(6);

			if (tDelay > 0)
			{
				tDelay -= 1f * Time.deltaTime;

				if (tDelay <= 0)
				{
					hullTemp = 0;
					// Example: insulation 10 at 300000 units gives 10000 - 660 - 4961.7 = 4378.3;
					// the result never goes below -272.
					hullTemp = (10000 - (hullInsulation * 66) - (lDist * 0.111f * 0.149f)); // + or - hullTemp by distance.
					if (hullTemp <= -272)
					{
						hullTemp = -272;
					}

					// prevTemp starts at 0, so the first reading is announced as rising unless it
					// is negative; announcements are made only while textInput is "t2s".
					if (hullTemp < prevTemp)
					{
						if (speakData.textInput == "t2s")
						{
							speakData.textInput = "Hull Temperature Dropping. " + hullTemp;
						}	
					}
					else
					{
						if (speakData.textInput == "t2s")
						{
							speakData.textInput = "Hull Temperature Rising. " + hullTemp;
						}
					}

					prevTemp = hullTemp;
					tDelay = 16;

					// Readings repeat every 16 s, or every 32 s once the temperature is below
					// 4000.
					if (hullTemp < 4000)
					{
						tDelay = 32;
					}
				}
			}

			// Slot 8 gets the latest reading on every frame in range, even between recalculations.
			stringMemory.iGlobalStringSet(string.Empty + hullTemp, 8);

			// Past this limit, which rises by 100 per insulation point, the ship's position is
			// written to slots 1 to 3.
			if (hullTemp > data.MaxHullTemp + hullInsulation * 100)
			{
				stringMemory.iGlobalStringSet(string.Empty + pVector.x, 1);
				stringMemory.iGlobalStringSet(string.Empty + pVector.y, 2);
				stringMemory.iGlobalStringSet(string.Empty + pVector.z, 3);
			}
		}
	}
}
