/*
 * Runs the shared gravity pass once per physics step, after a GravityBody has run Start.
 */
using UnityEngine;
public class GravityObject : MonoBehaviour
 {
     void FixedUpdate()
     {
         GravityBody.GravityForce();
     }
}
