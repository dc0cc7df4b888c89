/*
 * Math helpers kept in an asset so other objects can call them through a reference; most pass
 * straight to Mathf or Vector3.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/Math Functions", order = 4)]
public class gMathFunctions : ScriptableObject
{

    // Float Functions

    public float iFloatAbs(float inFloat)
    {
        return Mathf.Abs(inFloat);
    }


    // Vector functions
    public float iVectorDistance(Vector3 targetV, Vector3 localV)
    {
        return Vector3.Distance(targetV, localV);
    }
    public float iVectorLength(Vector3 targetV)
    {
        return targetV.magnitude;
    }

    // Trigonometery
    
    /// <summary>
    /// Returns the random
    /// </summary>
    public float iFloatRand(float min, float max)
    {

        // The float overload includes both ends, so min and max can themselves be returned.
        return UnityEngine.Random.Range(min, max);

    }
    public float iFloatCos(float deg)
    {

        // Mathf.Cos takes radians, so deg is used as radians: 3.14159 gives about -1.
        return Mathf.Cos(deg);
    }
    public float iFloatSin(float deg)
    {

        return Mathf.Sin(deg);
    }
    public int iFloatToInt(float inFloat)
    {

        // Halfway values round to the even integer: 2.5 gives 2 and 3.5 gives 4.
        return Mathf.RoundToInt(inFloat);
    }

    public bool iVectorCompare(Vector3 sourceV, Vector3 targetV, float compare)
    {

        Vector3 toCompare = (sourceV - targetV);

        float mag = toCompare.magnitude;

        // The test is strict, so a distance equal to compare returns false.
        if (mag < compare)
        {
            return true;
        }

        return false;
    }

    public float iDistance(Vector3 source, Vector3 target)
	{
		Vector3 distance;
		distance.x = source.x - target.x;
		distance.y = source.y - target.y;
		distance.z = source.z - target.z;

		// Squared length summed by hand: (3,4,0) against the origin gives 25, and the square root
		// is 5.
		float mag = distance.x * distance.x + distance.y * distance.y + distance.z * distance.z;

        return Mathf.Sqrt(mag);
	}

    public Vector3 iVectorRotate( Vector3 targetDirection,  Quaternion carOrientationInv)
    {

        // Multiplying a quaternion by a vector rotates the vector by that quaternion.
        return carOrientationInv * targetDirection;

    }

}
