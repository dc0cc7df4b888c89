/*
 * Serializable record that holds an effect's title, description, weapon flag, prefab and
 * placement, with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class ParticleExamples
{
    public string title;
    [TextAreaAttribute]
    public string description;
    public bool isWeaponEffect;
    public GameObject particleSystemGO;
    public Vector3 particlePosition;
    public Vector3 particleRotation;
}
