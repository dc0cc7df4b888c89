/*
 * Controls one pirate ship on each physics step. Without a target it patrols the satellites held
 * in a static array, which RegisterSataliteObjects fills, until the player comes within
 * depthOfField. With a target it counts down to laser shots, adjusts its speed, and evades or
 * seeks the player by distance band, dropping the target once the player is farther than
 * depthOfField. Damage flags in the agent data decide when it explodes and removes itself, and it
 * is also hidden when the player gets near the space station. A static collision list is shared by
 * all instances through RegisterObject and RemoveObject.
 */
using UnityEngine;
using System.Collections.Generic;

class EnemySpaceShipAi : MonoBehaviour {

    [SerializeField]
    NPCAgentData data;
    [SerializeField]
    gDataSystem gData;
    [SerializeField]
    gStringMemory gMemory;
    [SerializeField]
    private SoundManager sound;
	[SerializeField]
	Transform playerTrans;
	[SerializeField]
	SpaceShipData shipData;
	[SerializeField]
    private SteeringSeek seek;
    [SerializeField]
	SteeringMovement move;
	[SerializeField]
    SteeringAvoid avoid;
    [SerializeField]
    SteeringPatrol patrol;
	[SerializeField]
	SteeringEvade evade;
	[SerializeField]
	GameObject laserTopGO;
	[SerializeField]
	GameObject laserBottomGO;    
        
    private Transform targetTranF;
    private Transform playerTran;
    private Transform swapTarget;
    /// <summary>
    /// Shared by every instance: index i holds the object named "ss" + (i + 1), so ss1 to ss7 fill
    /// slots 0 to 6.
    /// </summary>
    private static GameObject[] satellite = new GameObject[7];
    private Explosion explosion; 
	private Transform npcTran;

    private float distance;
	private Vector3 steering;
	PirateNPCLaser laserTop;
	PirateNPCLaser laserBottom;

    public float speed;
    [Header("Enemy Ship Ai - Parameters")]
    [Range(0.1f, 1000)]
    [Tooltip("Turn speed for seek behaviour")]
    public float turnSpeed = 10.0f;
    public float acceleration = 20.0f;
    public int fireRate = 100;
    /// <summary>
    /// Physics-step countdown to the next shot, where -1 means not yet armed. FixedUpdate arms it
    /// to fireRate and Shoot fires when it reaches zero, so fireRate 100 at Unity's default 0.02 s
    /// fixed step gives one shot every two seconds.
    /// </summary>
    public  int shootLaser = -1;

	private Enemy_Object go = new Enemy_Object ();
	private bool hasTarget;
	/// <summary>
	/// Remaining laser hits, starting from data.maxDamage; the ship is destroyed once the count
	/// drops below zero.
	/// </summary>
	private int damageHits;
    public static List<Game_Object> collisionObjects = new List<Game_Object>();
	Vector3 evadeV;
	Vector3 prevVector;

	void Awake(){
        // store npc transform
        npcTran = GetComponent<Transform>().transform;        
        gData.pirateShip = this.transform;
        explosion = FindObjectOfType<Explosion>();
		targetTranF = GetComponent<Transform> ();
		playerTran = playerTrans.transform;
		laserTop = laserTopGO.GetComponentInChildren<PirateNPCLaser> ();
		laserBottom = laserBottomGO.GetComponentInChildren<PirateNPCLaser> ();
        sound = FindObjectOfType<SoundManager>();

        swapTarget = playerTran;

        registerEnemy ();
        RegisterObject (this.gameObject, this.gameObject.name, this.gameObject.transform.localScale);
		data.targetDisable = false;
		damageHits = data.maxDamage;

        hasTarget = false;

		data.damageStatus = false;
		gMemory.iGlobalStringSet (string.Empty, 176);		// clear destroyed 
		gMemory.iGlobalStringSet (string.Empty, 165);		// clear out incomming collision type
    }

	void FixedUpdate () {

		string engineOn = gMemory.iGlobalStringGet (130);               


		// Reset every step, so any branch that does not choose a target aims at the player.
		swapTarget = playerTran;
		distance = Vector3.Distance (playerTran.position, npcTran.position);

		if (!hasTarget) {
            FindTarget();
        } else  {
			
			// ============= Action Level Control ====================================

			if (hasTarget) {				
				
				// =============  is the computer active ? ============================= 

				if (engineOn != "OFF") {

					// =============  initiate firing of weapon ============================= 

					if (shootLaser <= 0) {
						// Arms the countdown only when it has run out, so the interval restarts
						// right after each shot.
						shootLaser = fireRate;
					}							
					if (distance < data.depthOfField) {
						// call shoot laser Fuction
						Shoot ();
					}
				}
				// =============  simulate movement in space solar space ===================				

				if (distance < data.depthOfField) {
						// compare speed to targets, then alter speed to match
						speed = MatchEvadeSpeed(gData.starLocationV3);										

						// if objects move away from target keep going else evade target
						if (distance < data.evadeDist) {
							// Points at this ship's own transform; Evade steers from playerTran
							// directly and does not read swapTarget.
							swapTarget = targetTranF;
							Evade ();
							data.state = "Evade";							
						} else {

							// attack or chase player
							if (distance < data.stdWeaponMaxRange) {
								// Inside weapon range the ship still seeks the player; only the
								// reported state differs, "Recover" here and "Action" beyond
								// range.
								swapTarget = playerTran;
								Action();
								data.state = "Recover";

							// attack or chase player
							} else {
								swapTarget = playerTran;
								Action();
								data.state = "Action";
							}
						}						
					}

				// A distance exactly equal to depthOfField matches neither this test nor the
				// movement test above, so the target is kept and nothing moves the ship that step.
				if (distance > data.depthOfField) {	
					
					speed = data.maxSpeed;
					hasTarget = false;												
					swapTarget = playerTran;
					data.state = "Patrol";			
				}				
			}
		}

		// Every path ends with setSpeed and currentSpeed equal to speed, so a ship that drops its
		// target patrols at maxSpeed.
		data.setSpeed = speed;
		data.currentSpeed = speed;

		// ============ new way of collision type control =====================

		if (data.damageType == "Laser") {
			if (data.damageStatus) {
				// Counts each flagged step. With maxDamage 3, hits go 2, 1, 0, -1, so the fourth
				// flagged step calls DestroySelf.
				if(damageHits > -1) damageHits--;
			}
			if(damageHits < 0) DestroySelf();
		}
		if (data.damageType == "missile") {
			// A single flagged step of missile damage destroys the ship.
			if (data.damageStatus) {
				DestroySelf ();
			}
		}

        // hide the npc once the player is close to the space station
        float tempDist = 0;
        gData.pirateShip = this.transform;

        if (gData.spaceStationTransform != null && gData.playerTransform != null)
            tempDist = Vector3.Distance(gData.spaceStationTransform.position, gData.playerTransform.position);

        // If either transform is unset, tempDist stays 0, which is under 450, so the ship is
        // hidden in that case too.
        if (tempDist < 450)
            hideNPC();

    }
	//============= end of update ======================================
    private void DestroySelf(){
        // removeNPC runs only when Explode returns true; otherwise the attempt repeats on the next
        // step while the damage condition still holds.
        if (explosion.Explode("ExplosionBig", transform.position))
        {
            removeNPC();
        }
    }
	// ============ response behaviours ==========================

	void Action(){
        // steering is a field, so each seek result is added to the vector left by earlier Action
        // and Evade calls.
        steering += seek.doSeek(swapTarget.position, npcTran.position, turnSpeed);
        move.steeringMove(npcTran, steering, data.setSpeed);
	}

	void Evade(){
        steering += evade.evade(playerTran, npcTran);
        move.steeringMove(npcTran, steering, data.setSpeed);	
	}

	void Shoot(){

		// Set on every call, even when the countdown has not reached zero.
		data.state = "Shoot";

		if (shootLaser > 0) {
			shootLaser -= 1; 
			if (shootLaser == 0) {
				shootLaser = fireRate;							

				// instansiate cutting ray 

				laserTop.CastRay();
				laserBottom.CastRayBottom();

				// Either laser reporting a hit marks the player's ship data with laser damage.
				if(laserBottom.hitTarget || laserTop.hitTarget){	

					shipData.damageType = "laser";
					shipData.damageStatus = true;
				}

				go.GOname = string.Empty;
			}
		}
	}	

//============================= check distance from star to find target =============================== 		
	
	void FindTarget(){
		// if found player deploy
		if (distance < data.depthOfField) {
			hasTarget = true;		
			// Records the patrol node nearest the ship when the player is found. On the first
			// acquisition shootLaser is still -1, so this Shoot call only sets the state.
			patrol.currentN = patrol.NearestNode (npcTran, satellite, 0);
			Shoot();
		}
		if (!hasTarget) {					
			Vector3 patrolTarget = patrol.GotoNextNode (satellite, npcTran, data.accuracyNode, data.setSpeed);										
			// Patrol movement uses a twentieth of setSpeed.
			move.pathMovement (npcTran, patrolTarget, data.setSpeed*0.05f);
		}
	}

	/// <summary>
	/// Unlike hideNPC, also plays the explosion sound and writes "destroyed" to slot 176, which
	/// Awake clears. Both remove the ship from the radar and the collision list, then destroy it
	/// after one second.
	/// </summary>
	void removeNPC(){				
		data.targetDisable = true;
		data.state = "Destroyed";
		Radar.RemoveRadarObject(this.gameObject);
		sound.aPlay ("Bomb25");	
		gMemory.iGlobalStringSet ("destroyed", 176);		// enter clear destroyed assignment 
		RemoveObject (this.gameObject.name);
		Object.DestroyObject(this.gameObject, 1.0f);
	}

	void hideNPC(){
		data.targetDisable = true;
		data.state = "Destroyed";
		Radar.RemoveRadarObject(this.gameObject);
		RemoveObject (this.gameObject.name);
		Object.DestroyObject(this.gameObject, 1.0f);
	}

    /// <summary>
    /// Example with acceleration 20, speed 100 and limits 50 to 300: speed first rises to 140. A
    /// slower target brings it back to 100, a faster one raises it to 180, and an equal one leaves
    /// it at 140.
    /// </summary>
    float MatchEvadeSpeed(Vector3 targetV)
    {
		speed += acceleration * 2;
		speed = Mathf.Clamp (speed, data.minSpeed, data.maxSpeed);

		float targetSpeed = Speed(targetV);

		if (targetSpeed < speed) {
			speed -= acceleration *2;
			speed = Mathf.Clamp (speed, data.minSpeed, data.maxSpeed);
		} else if (targetSpeed > speed) {
			speed += acceleration *2;
			speed = Mathf.Clamp (speed, data.minSpeed, data.maxSpeed);
		}
		return speed;
	}

	//================= get speed of agents ====================================

	float Speed(Vector3 velocity){

		float targetSpeed = 1;

		if(prevVector != velocity){
			targetSpeed = (velocity - prevVector).magnitude / Time.deltaTime;
			prevVector = velocity;
		}

		return targetSpeed;
	}
	//================= get satellite gameobjects ====================================

	public static void RegisterSataliteObjects(GameObject gameobject)
	{
		// Null objects and names outside ss1 to ss7 are ignored; registering the same name again
		// replaces the earlier object.
		if (gameobject != null) {
			for (int i = 0; i < satellite.Length; i++) {
				if (("ss" + (i + 1)) == gameobject.name) {
					satellite [i] = gameobject;
				}
			}
		}
	}        

    bool registerEnemy()
    {
        TargetLockOnSystem.EnemyRegister(this.gameObject, gameObject.transform, this.gameObject.name, this.gameObject.transform.localScale);
        return true;
    }
//============= register and deregister gameobjects for collision ===============
    public static void RegisterObject(GameObject gameobject, string name, Vector3 scale)
    {
		if (gameobject != null) {
			// Duplicates are allowed; RemoveObject later drops every entry whose object has the
			// given name.
			collisionObjects.Add (new Game_Object{ GObject  = gameobject, GOname = name, GOscale = scale});	
		}
    }

    /// <summary>
    /// Rebuilds the list instead of removing in place. Matching entries are deactivated, blanked
    /// and dropped, and entries whose object has been destroyed are dropped too. Matching uses the
    /// GameObject's current name, not GOname.
    /// </summary>
    public static void RemoveObject(string o)
    {
        List<Game_Object> tempList = new List<Game_Object>();

        for (int i = 0; i < collisionObjects.Count; i++)
        {
            if(collisionObjects[i].GObject != null)
            {
                if (collisionObjects[i].GObject.name == o)
                {
                    collisionObjects[i].GObject.SetActive(false);
					collisionObjects[i].GObject.name = string.Empty;
	                collisionObjects[i].GOname = string.Empty;
					collisionObjects[i].GOscale = Vector3.zero;
                }
                else
                {
                    tempList.Add(collisionObjects[i]);
                }
            }
        }
        collisionObjects.RemoveRange(0, collisionObjects.Count);
        collisionObjects.AddRange(tempList);
    }
}

//============== game object list ================

public class Game_Object
{
    public GameObject GObject { get; set; }
    public string GOname { get; set; }
    public Vector3 GOscale { get; set; }
}
