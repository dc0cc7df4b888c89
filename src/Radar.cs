/*
 * Keeps on-screen markers for tracked objects: RegisterRadarObject clones an icon and a name label
 * under the one live Radar and records them with their owner, RemoveRadarObject destroys both
 * clones and drops the entry, and Update moves each pair onto its owner every frame. The instance
 * and list are static, so registering returns false until a Radar has woken, and each Radar's
 * Awake empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour {

	public gStringMemory			stringMemory;

	// raised by HyperSpaceJump while a jump is set going, so only the portal shows
	public static bool				hold;

	static Radar					radar;
	static List<RadarObject>		radObjects = new List<RadarObject>();

	void Awake()
	{
		radar = this;
		radObjects.Clear ();
		hold = false;
	}

	void OnDestroy()
	{
		if (radar == this) radar = null;
	}

	public static bool RegisterRadarObject(GameObject owner, Image image, GameObject newText)
	{
		if (radar == null) return false;

		Image icon = Instantiate (image.gameObject, radar.transform).GetComponent<Image> ();
		Text label = Instantiate (newText, radar.transform).GetComponent<Text> ();
		label.text = owner.name;
		radObjects.Add (new RadarObject { owner = owner, icon = icon, name = label });
		return true;
	}

	public static void RemoveRadarObject(GameObject owner)
	{
		foreach (RadarObject ro in radObjects.FindAll (r => r.owner == owner)) {
			Destroy (ro.icon.gameObject);
			Destroy (ro.name.gameObject);
		}
		radObjects.RemoveAll (r => r.owner == owner);
	}

	void Update()
	{
		string radarState = stringMemory.iGlobalStringGet (49);
		if (radarState == "noPortal") hold = false;

		// owners destroyed without removing themselves (the pirate near the station) leave too
		RemoveRadarObject (null);

		// Markers stay registered but hidden while the state string is "noRadar" or hold is set; a
		// "noPortal" state clears hold just before this.
		bool show = radarState != "noRadar" && !hold;
		foreach (RadarObject ro in radObjects) {
			ro.icon.transform.position = ro.owner.transform.position;
			ro.name.transform.position = ro.owner.transform.position;
			ro.icon.gameObject.SetActive (show);
			ro.name.gameObject.SetActive (show);
		}
	}
}
