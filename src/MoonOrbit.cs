/*
 * Moves an object on a circle in the horizontal plane around the root of targeOrbit's hierarchy,
 * and spins it about its up axis. Start registers it with EnemySpaceShipAi, adds 100 to each scale
 * axis, and sets the radius to four times the float in slot 200. Update advances the angle sp and
 * places the object on the circle.
 */
#region MoonOrbit
using UnityEngine;

public class MoonOrbit: MonoBehaviour
{
	public GameObject targeOrbit;
	public gMathFunctions mathFunctions;
	public gStringMemory stringMemory;
	public float sp;

	private float RotationSpeed = 1;
	private float OrbitRadius = 100000;
	private float OrbitSpeed = 0.0003151283f;

	private void Start()
	{
		// Registration runs before the scale increase, so the size passed on is the original
		// scale.
		checkCollide();

		//start upscale
		Vector3 scaler = new Vector3(100, 100, 100);
		transform.localScale += scaler;
		//centre around star
		Vector3 node = targeOrbit.transform.root.position;
		transform.position = node;
		// orbit distance
		float surceV = stringMemory.iGlobalStringGetFloat(200);
		OrbitRadius = surceV * 2*2;
	}

	// Update is called once per frame
	private void Update()
	{
		//---- PLANETS: ORBIT ------
		int path = 359;
		if (sp < path)
		{
			sp += OrbitSpeed * Time.deltaTime;
		}
		else
		{
			sp = 0;
		}
	
		Vector3 pathV = targeOrbit.transform.root.position;
		Vector3 oV = orbitPathV(pathV, OrbitRadius, sp);
		transform.position = oV;

		// rotate object
		transform.Rotate(Vector3.up, RotationSpeed * Time.deltaTime);
	}

	private Vector3 orbitPathV(Vector3 oV, float oR, float deg)
	{
		float x = oV.x + (oR * mathFunctions.iFloatSin(deg));
		float z = oV.z + (oR * mathFunctions.iFloatCos(deg));
		return new Vector3(x, 0, z);
	}

	private void checkCollide()
	{
		// Creates a node for the galaxy map
		var node = gameObject;
		var nodeSize = gameObject.transform.localScale;
		EnemySpaceShipAi.RegisterObject(node, gameObject.name, nodeSize);
	}
}
#endregion
