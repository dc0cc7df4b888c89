/*
 * Computes separation vectors that push an NPC away from nearby objects. AvoidObjects checks a
 * single target per call, cycling avoidIdx through the list so a full sweep takes as many calls as
 * there are targets; AvoidPlayerShip applies the same push against one transform; NearestObject
 * likewise advances idx one entry per call and remembers the closest position found in
 * nearestName, prevDist and nearestObject.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Collision Avoidance", order = 6)]
public class SteeringAvoid : ScriptableObject {
    [Header("Steering Behavior - Collision Avoidance")]
    [Tooltip("How much space can be between two characters before they are considered colliding")]
    [Range(0.1f, 1000f)] public float distanceBetween = 600;
    [Space]
    [Range(0.1f, 1000f)] public float sepMaxAcceleration = 100;

    public string nearestName;
    public float nearestScale;
    public string testV;
    int idx;
    int avoidIdx;
    Vector3 nearestObject;
    [Space]
    public float prevDist = 10000000;

    public Vector3 AvoidObjects(List<Game_Object> targets, Transform npcTrans) {       
        // The modulo keeps avoidIdx inside the list even if the list shrank since the previous
        // call.
        GameObject avoidObj = targets[avoidIdx % targets.Count].GObject;
        Vector3 desiredV = Vector3.zero;
        if (avoidObj.name == null) {
            return desiredV;
        }
        if (avoidIdx < targets.Count - 1)
            avoidIdx++;
        else
            avoidIdx = 0;
        Vector3 direction = npcTrans.position - avoidObj.transform.position;
        float distance = direction.magnitude;

        // The threshold grows with the target's x scale: with distanceBetween 600 and a target
        // scale of 100, anything closer than 700 is pushed.
        if (distance < distanceBetween + avoidObj.transform.localScale.x) {
            float npcRadius = npcTrans.transform.localScale.x;
            float targetRadius = avoidObj.transform.localScale.x + distanceBetween;
            // The denominator works out to minus the two scales, so it is negative for positive
            // scales, and Mathf.Abs keeps the push pointing from the object toward the NPC.
            float strength = sepMaxAcceleration * (distanceBetween - distance) / (distanceBetween - npcRadius - targetRadius);
            direction.Normalize();
            desiredV += direction * Mathf.Abs(strength);
        }
        return desiredV;
    }

    public Vector3 AvoidPlayerShip(Transform targetT, Transform npcTrans) {
        Vector3 desiredV = Vector3.zero;
        Vector3 direction = npcTrans.transform.position - targetT.position;
        float distance = Vector3.Distance(npcTrans.position, targetT.position);

        if (distance < distanceBetween + targetT.localScale.x) {
            float npcRadius = npcTrans.transform.localScale.x;
            float targetRadius = targetT.localScale.x + distanceBetween;
            float strength = sepMaxAcceleration * (distanceBetween - distance) / (distanceBetween - npcRadius - targetRadius);
            direction.Normalize();
            desiredV += direction * Mathf.Abs(strength);
        }
        return desiredV;
    }

    public Vector3 NearestObject(List<Game_Object> targets, Transform npcTrans) {
        if (idx >= targets.Count - 1) {
            idx = 0;
        } else {
            idx++;
        }
        float distance = Vector3.Distance(targets[idx].GObject.transform.position, npcTrans.transform.position);
        // Matching nearestName refreshes the stored position and distance of the current nearest
        // object even when it has moved farther away.
        if (distance < prevDist || targets[idx].GObject.name == nearestName) {
            prevDist = distance;
            nearestObject = targets[idx].GObject.transform.position;
            nearestName = targets[idx].GObject.name;
        }
        return nearestObject;
    }
}
