/*
 * Handles the player's weapons and hull damage. SpaceShipMovement calls PlayerShoot every frame
 * while the engine runs. PlayerShoot fires the two laser beams or a missile on Space, cycles
 * weapons on R, and counts the reload and switch timers down frame by frame. Laser hits come back
 * from the two PlayerLaserSystem beams, whose contact points drive LaserHit's explosion, and hits
 * on the NPC are signalled by setting flags on the shared NPCAgentData. Update runs the target
 * lock and turns the damageStatus flag on SpaceShipData into a damage count that wrecks the ship
 * once it passes maxDamage.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class PlayerCombatSystem : MonoBehaviour 
{
	[SerializeField] 
	private SpaceShipData shipData;
	[SerializeField] 
	private gStringMemory gMemory;
	[SerializeField] 
	private NPCAgentData data;
	[SerializeField]
	private SoundManager sound;
	[SerializeField]
	private SpawnManager spawn;
	[SerializeField]
	private GameObject spawnParentObj;
	[SerializeField]
	private Text headerTxt;
	private TargetLockOnSystem targetLock;
	private string[] weaponName;
	private Transform parentTran;
	private CollisionManager desrtroyShip;
	private Text comText;
	/// <summary>
	/// shots holds the rounds left for the current weapon; the laser test treats -1 as unlimited,
	/// since shots is only decremented while above zero.
	/// </summary>
	private int weaponIdx, shots;
	private bool hold;
	/// <summary>
	/// reload and delay count down in seconds and are snapped to -1 when they expire; Space needs
	/// reload at or below 0, and R needs delay at -1.
	/// </summary>
	private float delay, reload;
	private GameObject playerLaserR, playerLaserL;
	private GameObject missileA, missileB;
	private PlayerLaserSystem laserBeamL, laserBeamR;
	private Transform missileATran, missileBTran;
	// Use this for initialization
	void Start () 
	{
		if (GameObject.FindGameObjectWithTag ("MonitorLHDialogue") != null) 
		{
			comText = GetComponent<Text> ();
		}
	
		weaponName = new string[] {"Laser Cannon",  "Portside Missile", "Starboard Missile"};
		missileA = GameObject.FindGameObjectWithTag("HommingMissileA");
		missileB = GameObject.FindGameObjectWithTag("HommingMissileB");
		missileATran = missileA.GetComponent<Transform>();
		missileBTran = missileB.GetComponent<Transform>();
		parentTran = this.transform;
		playerLaserR = GameObject.FindGameObjectWithTag("PlayerLaserR");
		playerLaserL = GameObject.FindGameObjectWithTag("PlayerLaserL");
		laserBeamL = playerLaserL.GetComponentInChildren<PlayerLaserSystem>();
		laserBeamR = playerLaserR.GetComponentInChildren<PlayerLaserSystem>();
		targetLock =  GetComponent<TargetLockOnSystem>();
		desrtroyShip = FindObjectOfType<CollisionManager>();

		shipData.damage = 0;
		// weaponIdx is still its default 0 here, so this reads the laser's round count.
		shots = shipData.weaponRounds[weaponIdx];
		hold = false;
		delay = -1f;
		weaponIdx = 0;

		// weaponIdx was just set to 0, so this always takes the first branch and gives the NPC
		// data a maxDamage of 3.
		if (weaponIdx < 1)
		{
			data.maxDamage = 3;
		}
		else
		{
			data.maxDamage = 0;
		}

		// Slot 178 of the string memory carries the current weapon's name; the R key and missile
		// launches rewrite it.
		gMemory.iGlobalStringSet(weaponName[weaponIdx], 178);

	}

	void Update () 
	{
		if( data.targetDisable == false)
		{
			if (targetLock == null)
			{
				targetLock =  GetComponent<TargetLockOnSystem>();
			}

			targetLock.TargetUpdate();
		}
		else
		{
			// The marker is hidden by a coroutine after a five-second wait rather than at once.
			StartCoroutine(HideTargetMarker());
		}

		// damageStatus is raised by other code on a hit; clearing it at the end makes each raise
		// count as one point of damage. Example: with maxDamage 3, the fourth hit pushes damage to
		// 4, shows the wreck and resets the count to 0.
		if (shipData.damageStatus)
		{
			shipData.damage ++;

			if (comText == null)
			{
				comText = GameObject.FindGameObjectWithTag ("MonitorLHDialogue").GetComponent<Text> ();
			}
			comText.text = ("Ship damage " + shipData.damage);

			if (shipData.damage > shipData.maxDamage)
			{
				desrtroyShip.showWreck();
				shipData.damage = 0;
			}

			shipData.damageStatus = false;
		}
	}

	IEnumerator HideTargetMarker() 
	{
		yield return new WaitForSeconds(5);
		targetLock.iGameObject.SetActive(false);
		headerTxt.text = string.Empty;
	}

	public void PlayerShoot()
	{
		bool laserBeamsHitL = false;
		bool laserBeamsHitR = false;

		if (Input.GetKey (KeyCode.Space) &&  reload <= 0) 
		{	
			// The laser needs weapon 0 and either rounds left or the unlimited -1.
			if (weaponIdx < 1 && shots > 0 || weaponIdx < 1 && shots == -1)
			{
				// hold is released only when the reload timer expires, so holding Space gives one
				// volley per reload.
				if (targetLock.preVisible && hold == false)
				{
					// With a visible lock, the beams are aimed at the enemy's position, and either
					// beam hitting flags damage on the NPC data.
					Transform targ = targetLock.enemyTran;

					if (targetLock.enemyTran != null)
					{
						laserBeamsHitL = laserBeamL.CastRayDirection(targ.transform.position);
						laserBeamsHitR = laserBeamR.CastRayDirection(targ.transform.position);

						if (laserBeamsHitL || laserBeamsHitR)
						{
							data.damageStatus = true;
						}
					}

					hold = true;

				}
				else if (hold == false)
				{
					// Without a lock, each beam casts straight along its own up axis.
					laserBeamsHitL = laserBeamL.CastRay();
					laserBeamsHitR = laserBeamR.CastRay();

					hold = true;
				}

				Vector3 xyzCraftV = parentTran.position;

				// LaserHit runs before reload is reset below, so its reload check still sees the
				// value that let this shot through.
				if (laserBeamsHitL == true)
				{
					LaserHit(laserBeamL, xyzCraftV);
					scoreHits("Laser");
				}
				if (laserBeamsHitR == true)
				{
					LaserHit(laserBeamR, xyzCraftV);
					scoreHits("Laser");
				}
				else if (laserBeamsHitL == false || laserBeamsHitR == false)
				{
					laserBeamL.FireLaser();
					laserBeamR.FireLaser();
					sound.aPlay("LaserBlaster");
				}
			}
			else if (reload <= 0 && weaponIdx >= 1 && shots > 0)
			{
				// Missiles launch only while targetLock.swap is true; weapon 1 uses pod A and
				// weapon 2 uses pod B.
				if (targetLock.swap)
				{
					 StartHommingMissile(weaponIdx);
					gMemory.iGlobalStringSet(weaponName[weaponIdx], 178);
					data.damageStatus = true;
					data.damageType = "missile";
				}
			}

			// The reload time and one round are charged after any Space press that passed the
			// reload check, whether or not a weapon fired.
			reload = shipData.weaponRdelay[weaponIdx];
			if (shots > 0)
			{
				shots --;
			}
		}
		else
		{
			// Any frame without a firing attempt clears the NPC damage flag, so a hit flag set
			// above lasts only until the next frame that doesn't fire.
			data.damageStatus = false;
		}

		if (reload >0)
		{
		 	reload -= Time.deltaTime;

			// Example: a weapon delay of 0.5 expires after about 0.5 s of frames, then reload
			// parks at -1 and hold is released for the next shot.
			if (reload <=0)
			{
				reload = -1f;
				hold = false;
			}
		}

		if (Input.GetKey(KeyCode.R) && delay <= -1f)
		{
			// Weapons cycle 0, 1, 2, then back to 0.
			weaponIdx ++;

			if (weaponIdx >= weaponName.Length )
			{
				weaponIdx = 0;
			}

			gMemory.iGlobalStringSet(weaponName[ weaponIdx], 178);
			// delay is overwritten two lines down, so the switch lockout is always one second;
			// shots refills to the new weapon's full round count.
			delay = shipData.weaponRdelay[weaponIdx];
			shots = shipData.weaponRounds[weaponIdx];
			delay = 1f;
		}

		if (delay >0)
		{
			delay -= Time.deltaTime;

			if (delay <= 0)
			{
				delay = -1f;
			}
		}
	}

	void LaserHit(PlayerLaserSystem laserBeam, Vector3 xyzCraftV)
	{
		Vector3 pointV = laserBeam.contactPoint ;

		float distance = Vector3.Distance(pointV, xyzCraftV);

		// A weaponRange of -1 means no range limit.
		if (distance < shipData.weaponRange[weaponIdx] && reload <= 0 
		    || shipData.weaponRange[weaponIdx] == -1 && reload <= 0)
		{
			targetLock.preVisible = false;
			sound.aPlay("Bomb25");
			sound.aFrequencySet("Bomb25",shipData.weaponSf[weaponIdx]);
			sound.aVolumeSet("Bomb25",shipData.weaponSV[weaponIdx]);
			sound.aPlay("LaserBlaster");
			// The explosion faces away from the struck surface, using the negated hit normal.
			spawn.spawnGameObject("ExplosionDamage",laserBeam.contactPoint,laserBeam.contactNormal * -1, spawnParentObj);
		}
	}

	void StartHommingMissile(int idx)
	{
		// Any index other than 1 or 2 launches nothing.
		if (idx == 1)
		{
			spawn.spawnGameObject("HommingMissile",missileATran.position);
			// The pod model is hidden once its missile has been spawned at the pod's position.
			missileA.SetActive(false);
		}
		if (idx == 2)
		{
			spawn.spawnGameObject("HommingMissile",missileBTran.position);
			missileB.SetActive(false);
		}
	}

	void scoreHits(string typeHit)
	{
		data.damageType = typeHit;

		// When the NPC reports Destroyed, the hold is dropped and the target HUD is hidden at
		// once.
		if (data.state == "Destroyed")
		{
			hold = false;
			targetLock.targetHUD.SetActive(false);
		}
	}

	void switchRenderer(string nameTag, bool enable)
	{
		// Scans every MeshRenderer in the scene and changes only the first one whose tag matches.
		MeshRenderer[] renderers = FindObjectsOfType<MeshRenderer>();

		foreach (MeshRenderer rend in renderers)
		{
			if (rend.tag == nameTag)
			{
				rend.enabled = enable;
				break;
			}
		}
	}
}
