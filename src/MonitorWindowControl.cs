/*
 * Slides three screen panels between shown and hidden anchored positions, and resets them whenever
 * the engine state string in slot 130 changes. Update compares that string with the previous
 * frame's value. Each change flips onoffSw and either activates or deactivates all three panels,
 * setting the three per-panel toggle flags to match. Each public Show method reads its own flag to
 * choose between sliding its panel in or out, then inverts the flag. The file also holds the radar
 * entry record and a component that keeps trying to register its object with Radar until that
 * succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorWindowControl : MonoBehaviour {

	[SerializeField]
    private Button closeButton;
    [SerializeField]
    private GameObject modalWindowRH;
	[SerializeField]
    private GameObject modalWindowLH;
	[SerializeField]
	private GameObject modalWindow;

    //============ private & public variable declarations =======================
    public gStringMemory stringMemory;

    private RectTransform mWindowR;
    private RectTransform mWindowL;
	private RectTransform mWindow;
	/// <summary>
	/// True means the next ShowWindowRH call slides the right panel in; swLft and swCon do the same
	/// for the left and centre panels.
	/// </summary>
	private bool swWin;
	private bool swLft;
	private bool swCon;

	/// <summary>
	/// Starts false, so the first engine change takes the else branch and deactivates the panels;
	/// later changes alternate between activating and deactivating them.
	/// </summary>
	private bool onoffSw;

	private string prevEngine = string.Empty;
	//============ end of declarations =======================================

	void Start(){

        modalWindowRH.SetActive(false);
        modalWindowLH.SetActive(false);
		modalWindow.SetActive(false);

		swWin = true;
		swLft = true;
		swCon = true;
	}

	void Update(){
		//============ engine state  ===========================		
		string engine = stringMemory.iGlobalStringGet(130);

		// An engine string equal to the empty starting value never counts as a change, so nothing
		// happens until the slot holds text.
		if (prevEngine != engine) {

			if (onoffSw) {
				onoffSw = false;

				modalWindowRH.SetActive(true);
				modalWindowLH.SetActive(true);
				modalWindow.SetActive(true);
				// With the flags false, the next Show call for each panel hides it rather than
				// showing it.
				swWin = false;
				swLft = false;
				swCon = false;

			} else {
				onoffSw = true;

                modalWindowRH.SetActive(false);
                modalWindowLH.SetActive(false);
                modalWindow.SetActive(false);
				swWin = true;
				swLft = true;
				swCon = true;
			}
			// Skipped on the first change, while prevEngine is still empty, so the initial setup
			// plays no sound.
			if(prevEngine != string.Empty) FindObjectOfType<SoundManager> ().aPlay("menuButton");
			prevEngine = engine;						
		}
	}

	//============ Right Window ====================================

	public void ShowWindowRH(){
		// Example: with swWin true the panel moves to y 193 and swWin becomes false; the next call
		// moves it to y -140 and sets swWin back to true.
		if (swWin) {		
			ActivateWindowRH ();
			swWin = false;
			return;
		} else {
			HideWindowRH ();
			swWin = true;
			return;
		}			
	}

	private void ActivateWindowRH(){
		mWindowR = modalWindowRH.transform as RectTransform;
		mWindowR.anchoredPosition = new Vector3(-305, 193, - 3.7f);
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}
	/// <summary>
	/// Public and leaves swWin unchanged; only ShowWindowRH keeps the flag in step with the panel
	/// position.
	/// </summary>
	public void HideWindowRH(){
		mWindowR = modalWindowRH.transform as RectTransform;
		mWindowR.anchoredPosition = new Vector3(-305, -140, - 3.7f);	
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}	

	//============ Left Window ====================================

	public void ShowWindowLH(){
		if (swLft) {	
			ActivateWindowLH ();
			swLft = false;
			return;
		} else {
			HideWindowLH ();
			swLft = true;
			return;
		}			
	}

	private void ActivateWindowLH(){
		mWindowL = modalWindowLH.transform as RectTransform;
		mWindowL.anchoredPosition = new Vector3(305.4f, 193, - 3.7f);
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}
	public void HideWindowLH(){
		mWindowL = modalWindowLH.transform as RectTransform;
		mWindowL.anchoredPosition = new Vector3(305, -140, -3.7f);
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}	

	//============ Cockpit Window ====================================

	public void ShowWindow(){
		if (swCon) {	
			ActivateWindow ();
			swCon = false;
			return;
		} else {
			HideWindow ();
			swCon = true;
			return;
		}			
	}

	private void ActivateWindow(){
		mWindow = modalWindow.transform as RectTransform;
		mWindow.anchoredPosition = new Vector3(0, 202.3f, 0);
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}
	public void HideWindow(){
		mWindow = modalWindow.transform as RectTransform;
		mWindow.anchoredPosition = new Vector3(0, -145.3f, 0);
		FindObjectOfType<SoundManager> ().aPlay("menuButton");
	}

}

//================ Radar Objects ========================

public class RadarObject{
	public GameObject owner { get; set; }
	public Image icon { get; set; }
	public Text name { get; set; }
}

public class makeRadarObject : MonoBehaviour{
	public Image image;
	public GameObject newText;

	/// <summary>
	/// Stays false until Radar.RegisterRadarObject returns true, so Update retries every frame
	/// until registration succeeds and then stops calling it.
	/// </summary>
	bool registered = false;


	void Awake(){

		// tell the gameobject to register it's self with the
		// radar and add it's self to the radar list
		if(Radar.RegisterRadarObject(this.gameObject, image, newText)) registered = true;
	}


	void Update(){
		// check to see if gameobject was registered.
		// if not then register it.

		if(!registered)
			if(Radar.RegisterRadarObject(this.gameObject, image, newText)) registered = true;
	}
}
