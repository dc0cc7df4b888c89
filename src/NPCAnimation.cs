/*
 * Holds an animation speed value and an integer animation set number.
 */
using UnityEngine;

public class NPCAnimation : ScriptableObject {
    public float AnimationSpeed;
    public int AnimationSet;

    void NpcAnimation(GameObject npcAnimator) {
    }
}
