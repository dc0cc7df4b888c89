/*
 * Reports radar contact when dist is strictly below maxDist, so a distance equal to maxDist
 * misses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/NPC Radar Vision", order = 5)]
public class NPCRadarVision : ScriptableObject {
    public bool VisionUpdate(float dist, float maxDist) {
        if (dist < maxDist) {
            return true;
        }
        return false;
    }
}
