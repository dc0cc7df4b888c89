/*
 * Casts a laser ray along this object's forward axis. When it hits, it flashes a beam with a line
 * renderer and light and drains a laser capacity value; on the player ship it also drains the
 * shield value and sets the shield state. Before each cast it rereads the shield state, and while
 * that is "Shield On" every hit returns early. A canFire flag and a coroutine allow one flash per
 * laserOffTime.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
[RequireComponent(typeof(LineRenderer))]
[DisallowMultipleComponent]
public class PirateNPCLaser : MonoBehaviour {

	private ExplosionEffects explode;
	private RaycastHit hit;
	private LineRenderer linerend;
	private Light laserLight;
	private bool canFire;
	/// <summary>
	/// True lets hits be processed; PlayerShield sets it false while the shield state is "Shield
	/// On".
	/// </summary>
	private bool obstruct;
	private string prevShield;

	[Header("Laser Perameters")]
	[SerializeField]
	float laserOffTime = 0.055f;
	[SerializeField]
	float maxDistance = 6500f;		

	[Space]
	public gStringMemory stringMemory;

	[HideInInspector]
	public Vector3 hitPosition;
	[HideInInspector]
	public Vector3 hitNormal;
	[HideInInspector]
	public bool hitTarget;

	void Awake () {        
        linerend = GetComponent<LineRenderer> ();
		laserLight = GetComponent<Light> ();
    }

	void Start () {
		linerend.enabled = false;
		laserLight.enabled = false;
		obstruct = true;
		canFire = true;
		explode = FindObjectOfType<ExplosionEffects> ();
    }

	//============== cast ray unctions ==========================

	public void CastRayBottom(){		
		// Both lasers run the same cast; only each component's own transform differs.
		CastRay ();			
	}

	public void CastRay(){				
		// controll sheild	
		PlayerShield ();

		Vector3 indicatorLocation = Vector3.zero;

		Ray laserRay = new Ray (transform.position, transform.forward);
		if (Physics.Raycast (laserRay, out hit, maxDistance)) {												
			hitTarget = false;												

			// prevent self kill
			if (hit.transform.name == "PirateShipA(Clone)" || !obstruct)
				return;

			// A hit farther than 130 units counts as a target hit for any object, but only the
			// player ship gets a beam, explosion and shield drain. Nearer hits only draw the beam,
			// and a hit at exactly 130 does neither.
			if (hit.distance > 130 && explode != null) {
				if (hit.transform.name == "G5PlayerShip") {										
					FireLaser (hit.point, hit.normal);														
					explode.exStart ("PlasmaExplosion", hit.point);		
					hitPosition = hit.point;
					hitNormal = hit.normal;
				}
				hitTarget = true;
			} else if (hit.distance < 130) {
				FireLaser ();
			}
			float temp = stringMemory.iGlobalStringGetFloat (11);						// get laser capasity
			// Drains 100 per second of step time, so a 0.02 step removes 2 per cast; the result is
			// stored back as text.
			temp -= 100 * Time.deltaTime;			
			stringMemory.iGlobalStringSet ("" + temp, 11);								// report completed				
		}
	}

	void FireLaser(){
		if(canFire){

			linerend.SetPosition (0, this.transform.position);
			linerend.SetPosition (1, hit.point);
			linerend.enabled = true;
			laserLight.enabled = true;		
			canFire = false;
			StopCoroutine (shotEffect ());
			StartCoroutine (shotEffect ());
		}
	}

	IEnumerator shotEffect(){
		yield return new WaitForSeconds(laserOffTime);

		linerend.enabled = false;
		laserLight.enabled = false;
		canFire = true;
	}

	void FireLaser (Vector3 hitPoint, Vector3 hitNormal) {
		if(canFire){
	
			linerend.SetPosition (0, this.transform.position);
			linerend.SetPosition (1, hitPoint);
			linerend.enabled = true;
			laserLight.enabled = true;		
			canFire = false;
			StopCoroutine (shotEffect ());
			StartCoroutine (shotEffect ());	

			if (hit.transform.name == "G5PlayerShip") {										
				// drain the player's shield
				float sheildValue = stringMemory.iGlobalStringGetFloat(6);	// get sheild value		
				sheildValue -= 10 * Time.deltaTime;
				// Any shield left writes "Shield On", so PlayerShield turns obstruct off on the
				// next cast and later hits are ignored until the state changes.
				if(sheildValue <= 0){
						stringMemory.iGlobalStringSet("Shield Off",7);
				}else{
					stringMemory.iGlobalStringSet("Shield On",7);			
				}
				stringMemory.iGlobalStringSet("" + sheildValue ,6);
			}		
		}
	}

	// scan player sheild state for protection monitoring

	void PlayerShield(){		
		string sheildState = stringMemory.iGlobalStringGet (7);		// get current state of the sheild

		// has there been a change
		if (prevShield != sheildState) {
			if (sheildState == "Shield On") {
				obstruct = false;
			} else {
				obstruct = true;
			}
			prevShield = sheildState;
		}
	}
}
