using UnityEngine;

[CreateAssetMenu(fileName = "Object Data", menuName = "Object Data/SpaceShip", order = 2)]

public class SpaceShipData : ScriptableObject {
    [Header("Space Ship Parameters")]
    public Vector3 locationV;                   // SpaceShip
    public Vector3 rotationV;                   // SpaceShip
    public Vector3 scaleV;                      // SpaceShip
    public GameObject shipPrefab;
    public string shipName;         // SpaceShip
    public string Description;      // SpaceShip
    public int shipIndex;           // SpaceShip


    [Space]
    public float FuelReserves;      // SpaceShip
    [Tooltip("Fuel Usage Rate (Larger number lower usage rate)")]
    public float FuelUsageRate;     // New
    public float MaxElectricalPower;
    public float shieldStrength;    // SpaceShip
    public float MaxHullTemp;       // SpaceShip
    public float cargobaySize;      // SpaceShip
    public float shipMass;
    public float speed;             // SpaceShip
    public float maxThrust;

    [Space]
    [Header("Space Ship Options")]
    public GameObject[] laserObject;  // One or two laser weapons each with own velocity setting - play nice!
    public GameObject[] missileObject; // Up to three missiles
    [Space]
    public GameObject cargoBay;     // SpaceShip place holder

    [Space]
    [Header("Space Ship Weapons")]
    public string standardWeapons;  // SpaceShip
    public string optionalWeapons;  // SpaceShip
    [Space]
    public string status;           // Damage status on weapon state of operation
    public int maxDamage;           // SpaceShip
    public int damage;              // New
    public string damageType;       // SpaceShip
    public bool damageStatus;       // SpaceShip
    [Space]
    public int[] weaponSf = new int[] { 1, 0, 0 }; // NPC Vision Range
    public float[] weaponSV = new float[] { 0.66f, 0, 0 }; // Scale width to height ratio
    public int[] weaponRange = new int[] { 5000, -1, -1 }; // Range target within 0 to 45 degrees
    public float[] weaponRdelay = new float[] { 0.05f, 5, 5 }; // Reload delay fire rate in seconds float
    public int[] weaponRounds = new int[] { -1, 1, 1 }; // ammo
}
