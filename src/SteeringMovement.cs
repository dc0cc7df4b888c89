/*
 * Moves an NPC in two ways: steeringMove caps a steering vector at setSpeed, moves by it per
 * second and faces along it; pathMovement turns toward a target point and advances a fixed step
 * each call, slower near the point.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Movement", order = 12)]
public class SteeringMovement : ScriptableObject {
    [Header("Steering Behavior - Movement Parameters")]
    [Tooltip("Reduces Orbit speed when close to orbit nodes.")] public float orbit_speed = 5f;
    public float minSteeringRotation = 9f;
    public float maxSteeringRotation = 10f;

    Vector3 velocity = Vector3.one;

    public void steeringMove(Transform npcT, Vector3 steering, float setSpeed) {
        velocity = Vector3.ClampMagnitude(steering, setSpeed);
        // A NaN z component skips both the move and the facing change for this frame.
        if (float.IsNaN(velocity.z)) {
            return;
        }
        npcT.position += velocity * Time.deltaTime;
        velocity = velocity.normalized;
        if (velocity != Vector3.zero) {
            npcT.forward = velocity;
        }
    }

    public void pathMovement(Transform npcT, Vector3 target, float setSpeed) {
        float moveSpeed;
        float turnIntensity;
        Vector3 dirV = target - npcT.transform.position;
        float dist = dirV.magnitude;
        // Within 7000 units the NPC turns harder with maxSteeringRotation and moves orbit_speed
        // per call; the Translate distance is not scaled by deltaTime.
        if (dist < 7000) {
            moveSpeed = orbit_speed;
            turnIntensity = maxSteeringRotation;
        } else {
            moveSpeed = setSpeed;
            turnIntensity = minSteeringRotation;
        }
        npcT.transform.rotation = Quaternion.Slerp(npcT.rotation, Quaternion.LookRotation(dirV), turnIntensity * Time.deltaTime);
        npcT.transform.Translate(0, 0, moveSpeed);
    }
}
