/*
 * Opens one of four modal windows (log, mission, equipment, market) over the ship monitors and
 * restores the monitors on close. Each Show method acts only while its sw flag is true and then
 * clears it, so repeated clicks don't reopen the window; CloseWindow sets all four flags back.
 * Opening hides that window's header object and the three monitor panels. CloseWindow reverses
 * this, clears the texts, hides the file browser and star field, shows the player ship and resets
 * the canvas mode.
 */
using UnityEngine;
using UnityEngine.UI;
/*-----------------------------------
 * This code manages the Modal Windows on the Starship monitors
 * This code is sensitive and will belongs next to the layout tree: COPE3x
 */

public class ModalWindowsControl : MonoBehaviour {

	//buttons
	[SerializeField] private Button closeButtonLog;
	[SerializeField] private Button closeButtonMis;
	[SerializeField] private Button closeButtonEqu;
	[SerializeField] private Button closeButtonMar;

	// Canvas and Windows
	[SerializeField] private GameObject modalHeaderLog;
	[SerializeField] private GameObject modalHeaderMission;
	[SerializeField] private GameObject modalHeaderEquipment;
	[SerializeField] private GameObject modalHeaderMarket;

	[SerializeField] private GameObject modalWindow;

	[SerializeField] private GameObject MonitorsPanelRH;
	[SerializeField] private GameObject MonitorsPanelLH;
	[SerializeField] private GameObject MonitorsPanel;

	private RectTransform mWindow;

	public GameObject 			starFieldPanel;
	public CanvasModeControl	canvasMode;

	public Text					textHeader;
	public Text					textArea;

	public GameObject			FileBrowser;
	public GameObject			textAreaObject;

	public GameObject			playerShip;
	public GameObject			playerName;

	//--
	private bool swLog;
	private bool swMis;
	private bool swEqu;
	private bool swMar;

	//------------------
	void Start () {

		// Places the window, then calls CloseWindow so every panel starts in the closed state.
		mWindow = this.GetComponent<RectTransform>();

		//ship animation setting pos
		mWindow.anchoredPosition = new Vector3 (-2, 225, 3);

		modalWindow.SetActive (false);

		CloseWindow ();

		swLog= true;
		swMis= true;
		swEqu= true;
		swMar= true;
	}
		
	//--
	public void ShowWindowLog () {
		if (swLog) {
			OpenWindowLog ();
			swLog=false;
			textAreaObject.SetActive (true);
			// The log window opens with an empty text area and the file browser visible.
			textAreaObject.GetComponent<Text> ().text = string.Empty;
			FileBrowser.SetActive (true);
		}
	}

	private void OpenWindowLog(){
		modalHeaderLog.SetActive(false); 
		OpenWindow ();
	}

	//--
	public void ShowWindowMis () {
		if (swMis) {
			OpenWindowMis ();
			swMis=false;
			textArea.text = "\n\n\n\t\t\t\tClick Open Button to Load a File";
		}
	}

	private void OpenWindowMis(){
		
		//--move star field
		starFieldPanel.SetActive(true);
		// The mission window moves the star field into view under the modal before opening it.
		starFieldPanel.transform.localPosition = new Vector3 (0.5f,-12f, 4);
		//--
		modalHeaderMission.SetActive(false);
		OpenWindow ();
	}

	//--
	public void ShowWindowEqu () {
		if (swEqu) {
			OpenWindowEqu ();
			swEqu=false;
		}
	}

	private void OpenWindowEqu(){
		modalHeaderEquipment.SetActive(false); 
		textAreaObject.SetActive (true);
		OpenWindow ();
	}

	//--
	public void ShowWindowMar () {
		if (swMar) {
			OpenWindowMar ();
			swMar=false;

		}
	}

	private void OpenWindowMar(){
		modalHeaderMarket.SetActive(false);
		textAreaObject.SetActive (true);
		OpenWindow ();
	}
	//--
	public void OpenWindow(){

			// OpenWindow is public and leaves the sw flags alone, so calling it directly does not
			// block the Show methods.
			modalWindow.SetActive (true);

			MonitorsPanel.SetActive (false);
			MonitorsPanelLH.SetActive (false);
			MonitorsPanelRH.SetActive (false);
	}

	public void CloseWindow (){

		modalWindow.SetActive (false);
		modalHeaderLog.SetActive(true);
		modalHeaderMission.SetActive(true);
		modalHeaderEquipment.SetActive(true);
		modalHeaderMarket.SetActive(true);
		MonitorsPanel.SetActive (true);
		MonitorsPanelLH.SetActive (true);
		MonitorsPanelRH.SetActive (true);

		swLog = true;
		swMis = true;
		swEqu = true;
		swMar = true;

		textArea.text = string.Empty;
		textHeader.text = string.Empty;
		textAreaObject.GetComponent<Text> ().text = string.Empty;
		textAreaObject.SetActive (false);
		FileBrowser.SetActive (false);
		playerShip.SetActive (true);
		// The star field is hidden on its own line, apart from the file browser.
		starFieldPanel.SetActive (false); // split out as there is an issue with turning off file browser too
		// Resets the canvas mode to state 0 and finally hides the player name object.
		canvasMode.ChangeState (0);
		playerName.SetActive (false);
	}

}
