/*
 * Follows a looping path of nodes: GotoNextNode returns the current node's position and advances
 * currentN once the NPC is within accuryWP, wrapping to 0 after the last node, while NearestNode
 * finds the closest node index.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/Steering Patrol", order = 9)]
public class SteeringPatrol : ScriptableObject{
    [Header("Steering Behavior - Patrol/Pursue Path")]
    [SerializeField] public int currentN;
    [SerializeField] float smoothing;

    [Header("Pursue Path Behavior Parameters")]
    [Tooltip("The slowing radius is when the target gets closer.")]        public float minDistance = 300;

    Vector3 targetVector;

    public Vector3 GotoNextNode(GameObject[] pathNode, Transform NPCTrans, float accuryWP, float setSpeed) {
        Vector3 node = pathNode[currentN].transform.position;
        float distance = Vector3.Distance(node, NPCTrans.position);
        if (distance < accuryWP) {
            // Only one step happens per call: if the next node is also within accuryWP, it is
            // still returned once before the following call moves past it.
            currentN += 1;
            if (currentN >= pathNode.Length) {
                currentN = 0;
            }
            node = pathNode[currentN].transform.position;
        }
        return node;
    }

    public int NearestNode(Transform npcT, GameObject[] nodes, int currentN) {
        // Nodes 100000 or more units away are never chosen; if all of them are that far, the
        // passed currentN comes back unchanged.
        float prevDist = 100000f;
        int nearestNode = currentN;
        for (int i = 0; i < nodes.Length; i++) {
            float distance = Vector3.Distance(nodes[i].transform.position, npcT.transform.position);
            if (distance < prevDist) {
                nearestNode = i;
                prevDist = distance;
            }
        }
        return nearestNode;
    }

    Vector3 targetVelocity(Vector3 targetPos) {
        Vector3 deltaV = Vector3.zero;
        if (targetVector != targetPos) {
            deltaV = (targetPos - targetVector) / Time.deltaTime;
            targetVector = targetPos;
        }
        return deltaV;
    }
}
