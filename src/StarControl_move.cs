#region StarControl_move
using UnityEngine;

public class StarControl_move: MonoBehaviour
{
    public Light LightObj;
    public gStringMemory stringMemory;
    public gDataSystem dataSystem;

    [SerializeField]
    private Transform starCoronaT;
    private Transform starCore;

    // Use this for initialization
    private void Start()
    {
        //set collition avoid around STAR at world Origin , free planets x = 50,377,-64000f
        checkCollide();

        starCore = transform;
        starCore.position = new Vector3(0,0,-80000);
        dataSystem.StarLocationV3 = starCore.transform.position;
        
        float newScaler = stringMemory.iGlobalStringGetFloat(200);
        Vector3 scaler = new Vector3(newScaler, newScaler, newScaler);
        starCoronaT.transform.localScale += scaler;
        SetLightSize(newScaler);
    }

    // Update is called once per frame
    private void Update()
    {
        string stringV = stringMemory.iGlobalStringGet(50);

        // turning on light off
        if (stringV == "HideHyperJump")
        {
        }
        if (stringV == "ShowPlanetSystem")
        {
        }

        // rotation speed
        float moveSpeedKM = 1.1f;

		//Star
		starCoronaT.transform.position = starCore.transform.position;

        // turn Star in its place
        starCoronaT.RotateAround(starCoronaT.position, Vector3.up, moveSpeedKM * Time.deltaTime);

        // update values
        dataSystem.StarLocationV3 = starCore.transform.position;
        dataSystem.StarTransform = starCoronaT;
    }

    private void SetLightSize(float scale)
    {
        LightObj.range = scale*12.3f;
        LightObj.enabled = true;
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
