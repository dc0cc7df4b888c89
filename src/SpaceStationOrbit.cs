/*
 * Moves a station around a target object on a flat circle. Awake registers the object with
 * EnemySpaceShipAi and then grows its scale. LateUpdate advances an angle each frame, places the
 * station on the circle around the target's current position, and turns it to face the target.
 */
using UnityEngine;

public class SpaceStationOrbit : MonoBehaviour
{
    public gMathFunctions mathFunctions;
    public GameObject targeOrbit;
    private float sp;
    private float OrbitRadius = 16000f;
    private float OrbitSpeed = 0.0000727220521664304f;

    void Awake()
    {
        // Runs before the scale grows, so the registered scale is the unscaled one.
        checkCollide();

        Vector3 spaceScale = new Vector3(10, 10, 10);
        // Adds 10 on each axis: a scale of (1,1,1) becomes (11,11,11).
        this.transform.localScale += spaceScale;

        this.transform.rotation = Quaternion.identity;
        Vector3 rPos = new Vector3(0f, 0f, 80000f);

        // LateUpdate replaces this position on its first run.
        transform.position = rPos;
    }

    void LateUpdate()
    {
        // inifinity movement - orebit
        int fullRev = 359;

        if (sp < fullRev)
        {
            // sp goes to Mathf.Sin and Mathf.Cos, which take radians; at 60 frames per second it
            // grows by about 1.2e-6 each frame.
            sp += OrbitSpeed * Time.deltaTime;
        }
        else
        {
            sp = 0f;
        }

        Vector3 targetLocationV = targeOrbit.transform.position;
        Vector3 newPath = orbitPathV(targetLocationV, OrbitRadius, sp);

        transform.position = newPath;
            
        transform.LookAt(targetLocationV);
        // The sideways step lasts only until the next LateUpdate sets the position again.
        transform.Translate(Vector3.right * Time.deltaTime);
    }

    private Vector3 orbitPathV(Vector3 oV, float oR, float deg)
    {
        // target location
        // orbit radius
        // dfgrees 360
        float newSin = oV.x + (oR * mathFunctions.iFloatSin(deg));
        float newCos = oV.z + (oR * mathFunctions.iFloatCos(deg));
        
        // y is always 0, so the target's height is ignored; at angle 0 the station sits 16000
        // units along +z from the target.
        return new Vector3(newSin , 0, newCos);
    }

    private void checkCollide()
    {
        // register with collison manager
        EnemySpaceShipAi.RegisterObject(this.gameObject, this.gameObject.name, this.gameObject.transform.localScale);

    }
}
