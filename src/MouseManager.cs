/*
 * Reports mouse buttons, pointer position and whether the pointer is over a screen rectangle, and
 * can tint a button image for hover and click. Both area tests scale only minX, by Screen.width
 * times 0.0008. At 1250 pixels wide minX is unchanged, and at 1920 it becomes 1.536 times larger.
 * minY, width and height stay in raw pixels.
 */
using UnityEngine;
using UnityEngine.UI;


[CreateAssetMenu(menuName = "Data System/Mouse Manager", fileName = "Data System", order = 7)]
public class MouseManager : ScriptableObject {

	/// <summary>
	/// Call countdown for iMouseOverAreaClick: hover or click sets it to 100, and each later call
	/// lowers it by one. At zero it jumps to -1, which lets the image return to full alpha once the
	/// pointer is outside.
	/// </summary>
	int delay;

	void Start(){
		delay = -1;
	}

	public bool iMouseButtonDown(int button){
		if (Input.GetMouseButtonDown(button))
			return true;

		return false;
	}

	public float iMouseX(){
		return Input.mousePosition.x;
	}

	public float iMouseY(){
		return Input.mousePosition.y;
	}

	public bool iMouseOverAreaClick(GameObject button, float minX, float minY, float widthX, float heightY, Color baseColor){

		float width = Screen.width;
		minX = minX * (width * 0.0008f);
		Rect buttonArea = new Rect (minX, minY, widthX, heightY);

		// A click inside the area returns at once, so that call does not count the delay down.
		if (Input.GetMouseButtonDown (0) && buttonArea.Contains(Input.mousePosition)) {
			if (button != null) {
				button.GetComponent<Image> ().color = new Color (baseColor.r, baseColor.g, baseColor.b, 0.25f);
			}

			delay = 100;

			return true;
		}

		if (buttonArea.Contains (Input.mousePosition)) {
			if (button != null) {
				button.GetComponent<Image> ().color = new Color (baseColor.r, baseColor.g, baseColor.b, 0.5f);
			}
			delay = 100;
		} else {
			if (delay < 0 && button != null) {
				button.GetComponent<Image> ().color = new Color (baseColor.r, baseColor.g, baseColor.b, 1);
			}
		}

		if (delay > 0) {
			delay -= 1;
			if (delay <= 0) {
				delay = -1;
			}
		}

		return false;
	}

	public bool iMouseOverArea(float minX, float minY, float widthX, float heightY){

		float width = Screen.width;
		minX = minX * (width * 0.0008f);
		Rect buttonArea = new Rect (minX, minY, widthX, heightY);

		if (buttonArea.Contains (Input.mousePosition))
			return true;

		return false;
	}
}
