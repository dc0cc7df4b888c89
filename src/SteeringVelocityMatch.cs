/*
 * Helpers for matching a target's motion and checking whether an NPC faces a point, kept in a
 * shared asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Velocity Match", order = 14)]
public class SteeringVelocityMatch : ScriptableObject
{
    private Vector3 prevVector;
    // Create a header with name
    [Header("Velocity Match Behavior Parameters")]
    // Make a variable editable in Inspector, with default value
    public float facingCosine = 90;
    public float timeToTarget = 0.1f;
    public float maxAcceleration = 4.0f;
    private float smoothing = 2f;

    // velocity match 
    public Vector3 doVelocityMatch(Transform targetTrans, Transform npcTrans, Vector3 velocity)
    {
        // The incoming velocity is replaced by the move Lerp would make this frame: the gap times
        // deltaTime * 2, clamped at the full gap. At deltaTime 0.02 that is 4% of the distance.
        velocity = Vector3.Lerp(npcTrans.position, targetTrans.position, Time.deltaTime * smoothing) - npcTrans.position;

        return velocity;
    }


    // velocity match 
    public Vector3 VelocityMatch(Rigidbody targetRBody, Transform npcTrans, Vector3 velocity)
    {
        // Adds one frame's worth of the target's velocity to the given velocity.
        velocity += (targetRBody.velocity) * Time.deltaTime;

        return velocity;
        
    }

    // can the npc see the target from the forward vector
    public bool IsFacing(Vector3 target, Transform npcTrans, float cosineValue) {

        

        Vector3 forwardVector = npcTrans.transform.forward.normalized;
        Vector3 directionVector = target - npcTrans.transform.position;

        directionVector.Normalize();

        // Both vectors are unit length, so the dot product is the cosine of the angle between
        // them, from -1 to 1; a cosineValue of 0.5 accepts points within 60 degrees of forward.
        return Vector3.Dot(forwardVector, directionVector) >= cosineValue;
    }

    // unit speed

    private float Speed(Vector3 velocity)
    {
        float targetSpeed = 1.0f;

        // prevVector is kept across calls in the asset; an unchanged velocity returns 1, otherwise
        // the length of the change divided by deltaTime.
        if (prevVector != velocity)
        {
            targetSpeed = (velocity - prevVector).magnitude / Time.deltaTime;
            prevVector = velocity;
        }

        return targetSpeed;

    }

}
