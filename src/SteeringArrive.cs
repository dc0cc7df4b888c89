/*
 * Produces an arrival steering vector that scales speed down linearly inside slowingRadius and
 * otherwise passes the caller's steering vector through unchanged.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Arrival", order = 13)]
public class SteeringArrive : ScriptableObject {
    [Header("Steering Behavior - Arrival")]
    [Tooltip("The slowing  radius is when the speed starts to slow.")]        public float slowingRadius = 1000;
    [Tooltip("The inner slowing radius is when the npc starts to attack and chase target.")]       public float leader_Behind_Dist = 200f;
    [Tooltip("max_velocity - is the NPC maximum speed.")]       public float max_velocity = 10;

    public Vector3 arrive(Transform targetTrans, Transform npcTrans, Vector3 steering) {
        Vector3 desiredV = (targetTrans.transform.position - npcTrans.transform.position).normalized;
        float distance = Vector3.Distance(targetTrans.transform.position, npcTrans.transform.position);
        if (distance < slowingRadius) {
            // At distance 500 with the default slowingRadius 1000 and max_velocity 10, the result
            // is the unit direction times 5; at the target it shrinks to zero.
            desiredV *= max_velocity * (distance / slowingRadius);
        } else {
            desiredV = steering;
        }
        return desiredV;
    }
}
