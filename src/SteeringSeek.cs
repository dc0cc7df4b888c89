/*
 * Seek steering helpers that point an NPC straight at a target point.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Seek", order = 10)]
public class SteeringSeek : ScriptableObject
{


    public Vector3 seek(Vector3 targetPosition, Vector3 NPCTrans, Vector3 velocity, float setSpeed)
    {
    
        Vector3 direction = (targetPosition - NPCTrans).normalized;
        // Subtracts the velocity, scaled by setSpeed, from the unit direction.
        Vector3 futurePosition = direction - velocity * setSpeed;
     
        return futurePosition;
    }

    public Vector3 doSeek(Vector3 targetPosition, Vector3 NPCTrans, float maxSeekAccel)
    {
        Vector3 direction = (targetPosition - NPCTrans).normalized;

        // The result has length 2 * maxSeekAccel, e.g. 6 for maxSeekAccel 3.
        direction *= maxSeekAccel * 2;

        return direction;
    }


}
