/*
 * Provides two evasion vectors: evade returns a scaled separation push only when the target is
 * within range, while doEvade always returns a full-speed vector pointing from the target to the
 * NPC.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Evade", order = 16)]
public class SteeringEvade : ScriptableObject {
    [Header("Steering Behavior - Evade")]
    [Tooltip("How much space can be between two characters during turn")]
    [Range(0.1f, 1000f)] public float distanceBetween = 600;
    [Space]
    [Range(0.1f, 1000f)] public float sepMaxAcceleration = 60;

    public Vector3 evade(Transform targetT, Transform npcTrans) {
        Vector3 desiredV = Vector3.zero;        
        Vector3 direction = npcTrans.position - targetT.position;
        float distance = Vector3.Distance(targetT.position, npcTrans.position);
        if (distance < distanceBetween + targetT.localScale.x) {
            float npcRadius = npcTrans.transform.localScale.x;
            float targetRadius = targetT.localScale.x + distanceBetween;
            float strength = sepMaxAcceleration * (distanceBetween - distance) / (distanceBetween - npcRadius - targetRadius);
            direction.Normalize();
            // The subtraction and the negative denominator still point away from the target: with
            // both scales 1, distanceBetween 600, distance 300 and sepMaxAcceleration 60, strength
            // is -9000 and the push is 900000 along the away direction.
            desiredV -= direction * strength * 100f;
        }
        return desiredV;
    }

    public Vector3 doEvade(Vector3 targetPosition, Vector3 NPCPos, Vector3 steering, float MaxVelocity) {
        Vector3 desiredV = (NPCPos - targetPosition).normalized;
        return desiredV * MaxVelocity;
    }
}
