/*
 * Holds the tunable values for one homing missile as a ScriptableObject asset made from the Object
 * Data menu; it has no methods, so any behaviour driven by these values lives in the code that
 * reads them.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Object Data", menuName = "Object Data/Homming Missile", order = 8)]

public class HommingMissileData : ScriptableObject {
    /// <summary>
    /// None of these fields has an initializer, so a fresh asset starts with null strings, zero
    /// numbers and false flags until they are set in the Inspector.
    /// </summary>
    [Header("Homming Missile Parameters")]
    public Vector3 locationV;                   // HommingMissile
    public Vector3 rotationV;                   // HommingMissile
    public Vector3 scaleV;                      // HommingMissile

    [Space]        
    public string missileName;                  // HommingMissile
    public string Description;                 // HommingMissile
    public int missileIndex;                    // HommingMissile

    [Space]
    public float depthOfField;                  // HommingMissile
    public float setSpeed;                      // HommingMissile
    public float maxSpeed;                      // HommingMissile
    public float minSpeed;                      // HommingMissile
    public string state;                        // HommingMissile

    [Space]
    public float minDistance;                   // HommingMissile
    public int maxDamage;                       // HommingMissile
    public string damageType;                   // HommingMissile
    public bool damageStatus;                   // HommingMissile
    public bool targetDisable;                  // HommingMissile
    public bool status;                         // HommingMissile
}
