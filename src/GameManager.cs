/*
 * Sets up the pirate threat for the current planet when the scene starts, and sends the player
 * back to the menu on F1. Planet data comes from global string memory. Slot 183 holds a planet
 * index, and the planet record sits at slot 255 plus that index as comma-separated fields. The
 * outcome, "Pirate" or "none", is written to slot 160.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class GameManager : MonoBehaviour {

    #region serialized
    [SerializeField] public gStringMemory stringMemory;
   	[SerializeField] public gStringFunction stringFunction;
    [SerializeField] public SpawnManager spawn;
    #endregion

    #region privateBuffer
    private float keyDelay;
    #endregion

    void Start () 
    {
		stringMemory.iGlobalStringSet("None", 160);
        keyDelay = -1;
		PirateControl();

    }
    void Update () 
    {
        // F1 stores the name in slot 181 as "pName" for the menu scene, then loads scene 0.
        if (Input.GetKey(KeyCode.F1) && keyDelay < 0)
        {
			string tmpStr = stringMemory.iGlobalStringGet(181);
			PlayerPrefs.SetString("pName", tmpStr);
            SceneManager.LoadScene(0);
            // keyDelay falls by 150 per second, so 30 blocks a repeat for 0.2 seconds.
            keyDelay = 30;
        }
        if (keyDelay > 0)
        {
            float timeSpeed=150f;
            keyDelay -= timeSpeed * Time.deltaTime;
            if (keyDelay <= 0) {keyDelay = -1;}
        }
    }

	public string PirateControl()
	{
		string type = string.Empty;
		int tmpGov = getPlanetData(183,6); // get planet pirate control.
		// A pirate-control field below 5 means pirates spawn, so a value of 4 spawns and 5 does
		// not.
		if (tmpGov < 5 ) // start pirate
		{
			type = "Pirate";
			// Field 0 of slot 250 is parsed as a float distance.
			string mt = getPlanetData(183, 250, 0); // get Pirate ship spawn viscinity distance.
			float spawnD = stringFunction.iStringValFloat(mt);
			spawnPirateShip(spawnD);
			stringMemory.iGlobalStringSet(type, 160);
		}
		else{
			type = "none";
			stringMemory.iGlobalStringSet(type, 160);
		}
		return type;
	}
	/// <summary>
	/// Reads field govIdx of the current planet's record as an int. The record needs more than
	/// govIdx fields, or the array index throws.
	/// </summary>
	private int getPlanetData(int planetIdx, int govIdx)
	{
		int tmpPidx = stringMemory.iGlobalStringGetInt(planetIdx);
		var planetStr = stringMemory.iGlobalStringGet(255 + tmpPidx);
		var planetStrArray = stringFunction.iStringSplit(planetStr, ",");
		if (planetStrArray.Length > 0)
		{
			return stringFunction.iStringValInt(planetStrArray[govIdx]);
		}
		return -1;    
		
	}
	private string getPlanetData(int planetIdx, int planetOffset, int memoryIdx)
	{
		var planetStr = stringMemory.iGlobalStringGet(planetOffset);
		var planetStrArray = stringFunction.iStringSplit(planetStr, ",");
		if (planetStrArray.Length > 0)
		{
			return planetStrArray[memoryIdx];
		}
		return "Error";    
		
	}

	/// <summary>
	/// The pirate is placed radius + 25000 along z from the object tagged "004_mesh". For example,
	/// a radius of 1000 puts it 26000 units away.
	/// </summary>
	private void spawnPirateShip(float radius)
    {
		GameObject gameObj = GameObject.FindGameObjectWithTag("004_mesh");
        var gObj = gameObj.GetComponent<Transform>();
        var pos = gObj.transform.position;
        pos.z += radius + 25000f;
		spawn.spawnGameObject("PirateShipA", pos);
    }
}
