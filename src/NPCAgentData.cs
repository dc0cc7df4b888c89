using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/NPC Agent Data", order = 3)]
public class NPCAgentData : ScriptableObject {
    [Header("Pirate Ship Data Parameters")]
    public Vector3 locationV;
    public Vector3 rotationV;
    public Vector3 scaleV;

    [Space]
    public string pirateName; // vessel name
    public string Description; // data vessel 
    public int pirateIndex; // index position for editing

    public float FuelReserves; // available fuel
    public float shieldStrength; // shield strength in inters 0 to 100
    public float cargobaySize;

    [Space]
    [Header("Pirate Ship Weapon Data")]
    public string standardWeapons; // weapon one
    public float stdWeaponMaxRange;
    public string optionalWeapons; // weapon two
    public float optWeaponMaxRange;
    public float currentSpeed;

    public string state;
    public float minDepthOfField;
    public float evadeDist;

    [Space]
    public int maxDamage;          // max damage from stdDamage or optDamage when vessel is destroyed
    public string damageType;      // choice of two stdDamage=false or optDamage=true
    public bool damageStatus; // damage option
    public bool targetDisable;      // target available or disabled

    public float Mass = 1500;
    [Space]
    public float rotSpeed = 10.2f; // rotational speed (STEERING)
    public float setSpeed = 1.5f; // set velocity from user
    public float minSpeed = 10f;
    public float maxSpeed = 1500;

    [Space]
    [SerializeField] public float fieldOfView = 100; // field of view setting for vision...
    public float depthOfField = 7500; // depth of field setting for vision...
    public int accuracyNode = 1000;
}
