/*
 * Serializable settings for one named explosion, read by ExplosionEffects. The hidden fields are
 * filled in at runtime rather than in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Explode
{

    [Header("Explosion Effects Parameters _____________________________________________")]
    public string ExplosionName;

    /// <summary>
    /// Used by ExplosionEffects.Awake as a uniform scale, so 2 gives a localScale of (2, 2, 2).
    /// </summary>
    [Range(.1f, 100)]
    public float exScale;

    [Header("Explosion Prefab")]
    public GameObject ExplosionPrefab;

    [Header("Target/Parent Prefab")]
    public GameObject TargetPrefab;

    [Header("Explosion Impact Prefab")]
    [Tooltip("Optional Prefab made from Quad and image. ")]
    public GameObject ImpactPrefab;

    [HideInInspector]
    public string xName;
    /// <summary>
    /// Holds a clone of the prefab at runtime.
    /// </summary>
    [HideInInspector]
    public GameObject bomb;
    [HideInInspector]
    public float delay;
    [HideInInspector]
    public GameObject source;

}
