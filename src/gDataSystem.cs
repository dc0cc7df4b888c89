/*
 * Shared asset through which scripts exchange the positions and transforms of the star, player,
 * pirate ship, target and space station, plus player damage and a three-float array. Each value is
 * an auto-property with a lowercase name, wrapped by a capitalized property. Both are public, so
 * reading or writing either name reaches the same storage. StationCollisionManager, for example,
 * writes spaceStationTransform and reads PlayerLocationV3.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/Global Locations", order = 1)]
public class gDataSystem : ScriptableObject
{

    /// <summary>
    /// Unity serializes this public field, so the three floats are saved with the asset.
    /// </summary>
    public float[] valueObject = new float[3];

    /// <summary>
    /// Unity does not serialize auto-properties, so these values exist only while the game runs.
    /// </summary>
    public Transform starTransform { get;  set; }

    public float[] ValueObject
    {
        get
        {
            // Returns the array itself, so callers that change its elements change this field.
            return valueObject;
        }
        set
        {

            // Replaces the array reference; the new array need not have three elements.
            valueObject = value;

        }
    }

    public Vector3 starLocationV3 { get; set; }

    public Vector3 StarLocationV3
    {
        get
        {
            return starLocationV3;
        }
        set
        {

            starLocationV3 = value;

        }
    }

    public Transform StarTransform
    {
        get
        {
            return starTransform;
        }
        set
        {

            starTransform = value;

        }
    }


    public Vector3 playerLocationV3 { get; set; }

    public Vector3 PlayerLocationV3
    {
        get
        {

            return playerLocationV3;
        }
        set
        {

            playerLocationV3 = value;

        }
    }

    public Transform playerTransform { get; set; }

    public Transform PlayerTransform
    {
        get
        {

            return playerTransform;
        }
        set
        {

            playerTransform = value;

        }
    }

    public float playerDamage { get; set; }

    public float PlayerDamage
    {
        get
        {
            return playerDamage;
        }

        set
        {
            playerDamage = value;
        }
    }

    public Transform pirateShip { get; set; }

    public Transform PirateShip
    {
        get
        {
            return pirateShip;
        }

        set
        {
            pirateShip = value;
        }
    }

    public Transform targetTransform { get; set; }

    public Transform TargetTransform
    {
        get
        {
            return targetTransform;
        }

        set
        {
            targetTransform = value;
        }
    }

    public Transform spaceStationTransform { get; set; }

    public Transform SpaceStationTransform
    {
        get
        {
            return spaceStationTransform;
        }

        set
        {
            spaceStationTransform = value;
        }
    }
}
