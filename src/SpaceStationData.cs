using UnityEngine;

[CreateAssetMenu(fileName = "Object Data", menuName = "Object Data/SpaceStation", order = 1)]

public class SpaceStationData : ScriptableObject {
    [Header("Space Station - Parameters")]
    public string shipName;         // Space ship
    public string Description;      // Space Station
    public int shipIndex;           // Space Station station

    public Vector3 position;        // Space Station 
    public Quaternion rotation;     // Space Station 
    public Vector3 localScale;      // Space Station 

    [Space]
    public string standardWeapons;  // Space Station // Weapons
    public string optionalWeapons;  // Space Station // Weapons

    [Space]
    public int maxDamage;      // Space Station // Weapon max damage to base
    public string damageType;      /* damage type STH01=standard OW02=optional */
    public bool damageStatus; /* damage disabled (false) or on (true) */

    public float ColliderRadius;

    public void setTransform(Vector3 pos, Quaternion rot, Vector3 scale) {
        position = pos;
        rotation = rot;
        localScale = scale;
    }
}
