/*
 * Keeps a satellite on a 5000-unit circle in the horizontal plane around the root of targeOrbit's
 * hierarchy, while spinning it about its up axis. Start registers it with EnemySpaceShipAi and
 * adds one to each scale axis. It also multiplies the inspector value sp by 45 to give the
 * starting angle, so values 0, 1 and 2 start at 0, 45 and 90. Update advances sp and wraps it to 0
 * at 359.
 */
#region SataliteOrbit
using UnityEngine;

public class SataliteOrbit : MonoBehaviour
{
    public GameObject targeOrbit;
    public gMathFunctions mathFunctions;

    public float sp; // starting point
    private float RotationSpeed = 1;
    private float OrbitRadius = 5000;
    private float OrbitSpeed = 0.0003151283f;

    private void Start()
    {
        createNode();
        
        //start upscale
        Vector3 scaler = Vector3.one;
        transform.localScale += scaler;
        //centre around star
        Vector3 node = targeOrbit.transform.root.position;
        transform.position = node;
        sp = sp * 45;
    }

    // Update is called once per frame
    private void Update()
    {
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

        //  rotate
        transform.Rotate(Vector3.up, RotationSpeed * Time.deltaTime);
    }

    private Vector3 orbitPathV(Vector3 oV, float oR, float deg)
    {
        float x = oV.x + (oR * mathFunctions.iFloatSin(deg));
        float z = oV.z + (oR * mathFunctions.iFloatCos(deg));
        return new Vector3(x, 0, z);
    }

    // creates an objectnode for random enemy spawn
    private void createNode()
    {
        EnemySpaceShipAi.RegisterSataliteObjects(gameObject);
    }
}
#endregion
