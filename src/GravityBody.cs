/*
 * Pulls nearby rigidbodies toward one source body. Start stores the source's rigidbody and
 * transform in static fields, so the static GravityForce works on whichever instance ran Start
 * last and cannot run before any has. Each call scans a 575-unit sphere, pushes every other
 * distinct rigidbody toward the source within the x-y plane, and reports whether any body was
 * pushed.
 */
using System.Collections.Generic;
 using UnityEngine;

 public class GravityBody : MonoBehaviour
 {
     public static float radius = 575f;
     public static float gravity = 9.0f;
     static Rigidbody rb;// the neighbor's rigidbody
     static Rigidbody ownRB;
     static Transform ownRBTrans;

     void Start()
     {
         ownRB = GetComponent<Rigidbody>();
         ownRBTrans = GetComponent<Transform>();
     }

     public static bool GravityForce()
     {
         Vector3 sourcePos = ownRBTrans.position;

         Collider[] surroundings = Physics.OverlapSphere(sourcePos, radius);

         List<Rigidbody> surroundingRb = new List<Rigidbody>();
         bool pass = false;

         float vel = 0;

         // vel starts at 0 on each call and is set only when the ship named G5PlayerShip is met,
         // so bodies handled before it in collider order get zero force and later ones reuse its
         // value.
         foreach (Collider col in surroundings)
         {
             rb = col.attachedRigidbody;

             // The list check skips a body that is reached again through another of its colliders.
             if (rb != null && rb != ownRB && !surroundingRb.Contains(rb))
             {
                 if (rb.name == "G5PlayerShip")
                 {
                     // Both positions are normalized, so vel is the gap between two directions
                     // from the origin, from 0 to 2.
                     Vector3 targetRBTrans = rb.transform.position.normalized;
                     Vector3 npcRBTrans = ownRB.transform.position.normalized;

                     vel = Vector3.Distance(targetRBTrans, npcRBTrans);
                     
                 }

                 surroundingRb.Add(rb);



                Vector3 heading = ownRBTrans.position - col.transform.position;
                heading.z = 0f;

                 // can be implemented as gravitational force.
                 rb.AddForce(heading / heading.sqrMagnitude * ownRB.mass * (gravity * vel));
                 pass = true;
             }
         }

         return pass;
     }

}
