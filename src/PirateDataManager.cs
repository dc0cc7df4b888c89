/*
 * Copies this object's world position, local Euler rotation and local scale into the agent data
 * every frame, for other scripts to read.
 */
using UnityEngine;

public class PirateDataManager : MonoBehaviour{

	public NPCAgentData data;
	public gStringMemory memory;
		
	Transform pirateShip;
	void Start(){
		pirateShip = GetComponent<Transform> ().transform;
	}

	void Update(){
		getTransform ();
	}

	void getTransform(){
		data.locationV = pirateShip.position;
		data.rotationV = pirateShip.localEulerAngles;
		data.scaleV = pirateShip.localScale;
	}
}
