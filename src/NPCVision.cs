/*
 * Decides whether a target is inside an NPC's vision cone by measuring the angle from the NPC's up
 * axis to the target direction.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/NPC Vision", order = 6)]

public class NPCVision : ScriptableObject {
    [Header("Vision Perameters")]
    public float fieldOfView;
    public float depthOfField;

    public bool VisionUpdate(Transform npcT, Transform target) {
        Vector3 dir = target.position - npcT.position;
        float angle = Vector3.Angle(dir, visionDirection(npcT, "up"));
        // Vector3.Angle gives 0 to 180 degrees, so fieldOfView works as a half-angle: at 100, a
        // target 90 degrees off up passes.
        if (angle < fieldOfView) {
            Debug.Log("angle " + angle);
            return true;
        }
        return false;
    }

    Vector3 visionDirection(Transform eyeT, string dir) {
        if (dir == "up") {
            return eyeT.up;
        } else if (dir == "forward") {
            return eyeT.forward;
        } else if (dir == "right") {
            return eyeT.right;
        }    
        return eyeT.forward;
    }
}
