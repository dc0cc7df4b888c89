using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateStarField : MonoBehaviour {

	public gStringMemory			stringMemory;
	public gStringFunction			stringFunction;
	public gMathFunctions			mathFunctions;
	public gDataSystem				dataSystem;

	public GameObject				starButton;	// prefab: Button with a child Text

	private List<GameObject>		stars = new List<GameObject>();

	public void showStars()
	{
		// reload stars Clears all star objects
		foreach (GameObject star in stars) {
			Destroy (star);
		}
		stars.Clear ();

		// one star per system of the sector at its map position
		for (int i = 256; i < 512; i++) {
			string[] system = stringFunction.iStringSplit (stringMemory.iGlobalStringGet (i), ",");
			Vector3 mapPos = new Vector3 (stringFunction.iStringValInt (system[2]), stringFunction.iStringValInt (system[3]), 0);
			GameObject newStar = Instantiate (starButton, mapPos, Quaternion.identity);
			newStar.transform.SetParent (transform, false);
			newStar.name = system[1];
			Button button = newStar.GetComponent<Button> ();
			button.GetComponentInChildren<Text> ().text = system[1];
			button.onClick.AddListener (() => pickStar (system));
			stars.Add (newStar);
		}
	}

	private void pickStar(string[] system)
	{
		// target system: record fields 0 - 13 into slots 195 - 208
		for (int i = 0; i < 14; i++) {
			stringMemory.iGlobalStringSet (system[i], 195 + i);
		}
		stringMemory.iGlobalStringSet (system[1], 184);

		// distance in light years from the current system
		int curPlanet = stringMemory.iGlobalStringGetInt (183);
		string[] current = stringFunction.iStringSplit (stringMemory.iGlobalStringGet (255 + curPlanet), ",");
		int myX = stringFunction.iStringValInt (current[2]);
		int myY = stringFunction.iStringValInt (current[3]);
		int posX = stringFunction.iStringValInt (system[2]);
		int posY = stringFunction.iStringValInt (system[3]);
		dataSystem.ValueObject[1] = posX;	// the target's map x and y, saved by HyperSpaceJump after the jump
		dataSystem.ValueObject[2] = posY;
		float distV = mathFunctions.iVectorLength (new Vector3 (posX, posY) - new Vector3 (myX, myY)) * .33f;
		stringMemory.iGlobalStringSet ("" + distV, 185);

		stringMemory.iGlobalStringSet ("HyperJumpSet", 48);
	}
}
