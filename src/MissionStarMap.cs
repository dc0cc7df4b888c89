/*
 * Switches the monitors to a star map of the current sector. It resets the canvas mode, titles the
 * header with the sector name from slot 192 and hides the player ship. It then shows the star
 * field panel with its stars and swaps the follow and fixed cameras for the monitors camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionStarMap: MonoBehaviour {

	public gStringMemory			stringMemory;

	public Text						textHeader;
	public Text						textContent;

	public GameObject 				starFieldPanel;
	public CreateStarField			panelStarScript;
	public CameraManager			camManager; // cameraManagers
	public CanvasModeControl		ChangeMode;

	public GameObject 				playerShip;

	public void setDisplay()
	{
		FindObjectOfType<SoundManager> ().aPlay ("menuButton");

		// reload stars Clears all star objects
		ChangeMode.ChangeState (0);

		string sectName = stringMemory.iGlobalStringGet (192);

		textHeader.text = string.Empty;
		textContent.text = string.Empty;
		textHeader.text = "Mission Star Map: Sector "+sectName;
		textHeader.color = new Color(0,255,255,255);
		textHeader.fontSize = 120;
		playerShip.SetActive (false);

		starFieldPanel.SetActive (true);
		panelStarScript.showStars();

		camManager.cHide ("FollowCamera");
		camManager.cHide ("FixedCamera");
		camManager.cShow("MonitorsCamera");
	}
}
