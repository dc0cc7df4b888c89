/*
 * Returns true only when distance is strictly below distTo; equal values return false.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/NPC Action", order = 2)]

public class NPCAction : ScriptableObject {

    public bool npcAction(float distance, float distTo) {
        if (distance < distTo) {
            return true;
        }
        return false;
    }
}
