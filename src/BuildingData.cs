/*
 * Plain holder for an object's position, rotation, scale and name.
 */
using UnityEngine;

public class BuildingData
{
    public Vector3 location;
    public Quaternion rotation;
    public Vector3 localScale;
    public string name;
}
