/*
 * Holds the Inspector settings for one spawnable object. It has no methods, so it only stores what
 * other code reads.
 */
using UnityEngine;

[System.Serializable]
public class Spawn  {
    /*
    * Spawn Game Object system - vreated 12/4/2019
    * Use to spawn a project in world area.
    */
    #region public variables
    [Header("Spawn Game Object Parameters _________________________________________________")]
    public string spawnName;


    public string Description;
    [Space]
    [Tooltip("Prefab required")]
    public GameObject SpawnPrefab;
    [Tooltip("leave empty if no parent prefab required.")]
    public GameObject ParentPrefab;
    [Space]
    [Tooltip("Set True if start on awake. Default sleep.")]
    public bool Awake;
    [Space]
    [Tooltip("Object scale up 0.10 to 1000.")]
    [Range(0.1f, 1000f)] public float Scale = 1f;
    [Space]
    [Tooltip("Spawn Time Out -1 infinate")]
    [Range(-1f, 100f)] public float TimeOut = -1f;

    #endregion
    #region Encapsulation

    /// <summary>
    /// Hidden fields hold values set at run time rather than in the Inspector.
    /// </summary>
    [HideInInspector] public string spdescription;
    [HideInInspector] public GameObject GameObj;
    [HideInInspector] public GameObject source;
    #endregion
}
