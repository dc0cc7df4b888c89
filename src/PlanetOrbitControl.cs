#region PlanetOrbitControl
using UnityEngine;

public class PlanetOrbitControl : MonoBehaviour
{
    public gDataSystem dataSystem;
    public gStringMemory stringMemory;
    public gMathFunctions mathFunctions;
    public int planetIndex;

	private float sp; // orbit path

	private Transform Planet;
	private float planetRadius;
	private float orbitRadius;
	private bool hold;

	private void Awake()
	{
		Planet = transform;
		stringMemory.iGlobalStringSet(string.Empty, 126);
		hold = false;

		// for Nav System
		checkCollide();
	}

	// Update is called once per frame
	private void Update()
	{
		if (hold)
		{
			float oV = 1.9965422e-07f; // planets rotation around star
			float pV = 0.02617994f; // planets rotation time 240days
			orbitUpdate(orbitRadius, oV);

			Planet.Rotate(Vector3.up, pV * Time.deltaTime);
		}
	}

	public void orbitUpdate(float radius, float speed)
	{
		int path = 359;
		//orbit control
		if (sp < path)
		{
			sp += speed;
		}
		else
		{
			sp = 0;
		}

		Vector3 oV = orbitPathV(dataSystem.StarLocationV3, radius, sp);

		// distance from player
		Vector3 pV = dataSystem.playerLocationV3;
		float dist = mathFunctions.iVectorLength(oV - pV);
		
		// distance from player when paused
		if (playerDistance(dist, planetRadius) && planetRadius > 0)
			Planet.position = oV;
		
		//Collide with planets
		PlanetImpact(dist);
		
	}

	private bool playerDistance(float dist, float rad)
	{ 
		if ((dist > (rad * 1.2f)) && (hold))
			return true;
		else
			return false;
	}

	private Vector3 orbitPathV(Vector3 oV, float oR, float deg)
	{
		float x = oV.x + (oR * mathFunctions.iFloatSin(deg));
		float z = oV.z + (oR * mathFunctions.iFloatCos(deg));
		return new Vector3(x, 0, z);
	}

	// Check for collision with player
	private void PlanetImpact(float dist)
	{
		if (dist < planetRadius)
		{
			//planet insideR
			stringMemory.iGlobalStringSet("EXPLODE " + planetRadius + " : " + dist, 126);
		}
	}

	private void OnDisable()
	{
		hold = false;
	}

	// Create the planets
	public void orbitCreate(float planRadius, float orbRadius)
	{
		try
		{
			//uScale + RadFactor
			planetRadius = planRadius;
			orbitRadius = orbRadius * 1* 2;
	
			transform.localScale = new Vector3(planetRadius, planetRadius, planetRadius);
			sp = mathFunctions.iFloatRand(0, 359);
			hold = true;
		}
		catch
		{
			Debug.Log("Error: Planet " + planetIndex);
		}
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
