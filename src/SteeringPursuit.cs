/*
 * Steering helpers for a chasing NPC, kept in a shared asset. pursuit predicts where a moving
 * target will be. doPursue turns a target point into a per-frame step that shrinks near the
 * target, and turnRight offsets a heading by the current velocity.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Pursuit", order = 15)]
public class SteeringPursuit : ScriptableObject
{

    private Vector3 targetVector;
  //https://gamedev.stackexchange.com/questions/67360/how-do-i-predict-the-position-of-a-moving-target
    
public Vector3 pursuit(Transform npcTrans, Transform target, Rigidbody targetRB, float moveSpeed, float rotationSpeed)
{

    float dist = Vector3.Distance(target.position, npcTrans.position);
    float velocityMagnitude = targetRB.velocity.magnitude;

    float predictionTime;

    float maxPredictionTime = 10f;

    // The lookahead is dist / speed, capped at 10 seconds: 100 units at speed 5 gives 10, at speed
    // 50 gives 2. A still target always takes this branch, so speed 0 is never a divisor.
    if (velocityMagnitude <= dist / maxPredictionTime)
    {
      
        predictionTime = maxPredictionTime;

    }
    else
    {

        predictionTime = dist / velocityMagnitude;

    }

    return target.position + targetRB.velocity * predictionTime;

}

public Vector3 doPursue(Vector3 targetPosition, Vector3 NPCTrans, float maxSeekAccel, Vector3 velocity, float minDistance)
{
    float dist = Vector3.Distance(targetPosition, NPCTrans);
    
    Vector3 direction = (targetPosition - NPCTrans).normalized;

    if (dist > minDistance)
    {
        // Beyond minDistance the step has the fixed length maxSeekAccel * deltaTime.
        direction *= maxSeekAccel * Time.deltaTime;

    }
    else
    {
        // Inside it the length is dist squared times deltaTime: at dist 2 it is 4 * deltaTime,
        // falling to zero as the NPC arrives.
        direction *= (dist * dist) * Time.deltaTime;

    }

    return direction;
}

public Vector3 turnRight(Vector3 targetPosition, Vector3 npcV, Vector3 velocity, float maxSeekAccel)
{
    Vector3 heading = (targetPosition - npcV).normalized;
    Debug.Log("heading " + heading);
    Vector3 futurePosition = heading - velocity;
    Debug.Log("futurePosition " + futurePosition );
    return futurePosition;
}

    private Vector3 targetVelocity(Vector3 targetPos)
    {
        Vector3 targetVelocity = Vector3.zero;


        // targetVector keeps the last position across calls and lives in the asset, so every user
        // of the asset shares it; an unchanged position returns zero.
        if (targetVector != targetPos)
        {
            targetVelocity = (targetPos - targetVector) / Time.deltaTime;
            targetVector = targetPos;
        }


        return targetVelocity;

    }


}
