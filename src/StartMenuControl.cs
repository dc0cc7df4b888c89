/*
 * Runs the start menu. Update polls the P, O, H, Q and Return keys, and the UI buttons call the
 * same public methods. Help and options hide the four main buttons and reuse two text panels, and
 * Return or clearObjects restores the buttons. Play arms a five second timer that fades the
 * "Vortex" sound and then loads scene 1. At Start, OptLogFileBrowser checks for a log file under
 * the user's Documents folder and creates it if missing. It then adds one button per .log file,
 * and clicking a button saves the player name to PlayerPrefs as "pName".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Events;

using System.IO;

public class StartMenuControl : MonoBehaviour 
{
	#region SerializeField
	[SerializeField] public Button PlayButton;
	[SerializeField] public Button HelpButton;
	[SerializeField] public Button OptionButton;
	[SerializeField] public Button QuitButton;
	[SerializeField] public GameObject OptScrollView;

	[SerializeField] private GameObject MenuPanel;
	[SerializeField] private gStringFunction stringFunction;

	[SerializeField] private Text HelpTextLH;
	[SerializeField] private Text HelpTextRH;

	#endregion

	#region PublicBuffer
	public Text OptOpenFileText;
	public Button OptFileButton;
	public RectTransform OptScrollViewRect;
	public Button ReturnButton;
	public Material skybox;
	#endregion

	#region privateBuffer
	private GameManager gameManager;
	private SoundManager soundManager;
	/// <summary>
	/// keyDelay counts Update calls, not seconds, so 20 blocks every key for the next 20 frames.
	/// The value -1 means keys are free.
	/// </summary>
	private int keyDelay = -1;
	/// <summary>
	/// delay is in seconds. It is -1 while idle and 5 once play is chosen.
	/// </summary>
	private float delay = -1;
	#endregion

    private void Awake()
    {
        ObjectSkyboxSet();
		OptScrollView.gameObject.SetActive(false);
		HelpTextLH.gameObject.SetActive(false);
		HelpTextRH.gameObject.SetActive(false);
    }

    void Start () 
	{
		OptLogFileBrowser ();
		ReturnButton.gameObject.SetActive(false);
		// soundManager is looked up here, and the later menu handlers need it.
		soundManager = FindObjectOfType<SoundManager>();
		soundManager.aPlay("Vortex");
	}
	void Update () 
	{
		// The Return check runs first and sets keyDelay, so no other key can act in the same
		// frame.
		if (Input.GetKey(KeyCode.Return) && keyDelay < 0)
		{
			keyDelay = 20;
			clearObjects();
			soundManager.aPlay("menuButton");
		}

		if (keyDelay > 0)
		{
			keyDelay--;
			if (keyDelay == 0){keyDelay = -1;}
		}

		if (Input.GetKey(KeyCode.P) && keyDelay < 0)
		{
			keyDelay = 20;
			// P arms the timer here, and StartGame sets the same value.
			delay = 5;
			StartGame();
		}
		if (Input.GetKey(KeyCode.O) && keyDelay < 0)
		{
			keyDelay = 20;
			ShowOptions();
		}
		if (Input.GetKey(KeyCode.H) && keyDelay < 0)
		{
			keyDelay = 20;
			ShowHelp();
		}
		if (Input.GetKey(KeyCode.Q) && keyDelay < 0)
		{
			keyDelay = 20;
			QuitGame();
		}
		// The volume is set to the remaining seconds each frame, so it falls from 5 toward 0. When
		// the timer crosses zero, the sound stops and scene 1 loads.
		if (delay > 0)
		{
			delay -= 1 * Time.deltaTime;
			if (delay <= 0)
			{
				soundManager.aStop("Vortex");
				SceneManager.LoadScene(1);
			}
			soundManager.aVolumeSet("Vortex", delay);
		}
	}
	/*
	* Clear Start Menu Objects
	*/
	public void clearObjects()
	{
		// Brings back the main menu: shows the four buttons, hides both text panels, the options
		// view and the return button, and empties the help text.
		PlayButton.gameObject.SetActive(true);
		HelpButton.gameObject.SetActive(true);
		OptionButton.gameObject.SetActive(true);
		QuitButton.gameObject.SetActive(true);
		OptScrollView.gameObject.SetActive(false);
		HelpTextLH.gameObject.SetActive(false);
		HelpTextRH.gameObject.SetActive(false);
		ReturnButton.gameObject.SetActive(false);
		HelpTextLH.text = string.Empty;
		HelpTextRH.text = string.Empty;
		soundManager.aPlay("menuButton");

		
	}
	/*
	* Set Skybox and display Lighting
	*/
    private void ObjectSkyboxSet()
    {
		RenderSettings.skybox = skybox;
    }

	/*
	* Start the game 
	*/
	public void StartGame()
	{
		// Only arms the timer, and Update loads the scene after five seconds.
		delay = 5;
		soundManager.aPlay("menuButton");
	}
	/*
	* show Options window
	*/
	public void ShowOptions()
	{
		PlayButton.gameObject.SetActive(false);
		HelpButton.gameObject.SetActive(false);
		OptionButton.gameObject.SetActive(false);
		QuitButton.gameObject.SetActive(false);
		// The left help text is reused to show the credits written by CreateOptions.
		HelpTextLH.gameObject.SetActive(true);
		HelpTextRH.gameObject.SetActive(false);
		OptScrollView.gameObject.SetActive(true);
		soundManager.aPlay("menuButton");
		// The return button must be active before GameObject.Find, because Find returns only
		// active objects.
		ReturnButton.gameObject.SetActive(true);
		GameObject.Find("ReturnButton").GetComponentInChildren<Text>().text = "Exit Option";
		CreateOptions();
	}
	/*
	* show help window
	*/
	public void ShowHelp()
	{
		PlayButton.gameObject.SetActive(false);
		HelpButton.gameObject.SetActive(false);
		OptionButton.gameObject.SetActive(false);
		QuitButton.gameObject.SetActive(false);
		HelpTextLH.gameObject.SetActive(true);
		HelpTextRH.gameObject.SetActive(true);
		OptScrollView.gameObject.SetActive(false);
		// The button is shown before the Find below for the same reason.
		ReturnButton.gameObject.SetActive(true);
		soundManager.aPlay("menuButton");
		GameObject.Find("ReturnButton").GetComponentInChildren<Text>().text = "Exit Help";
		CreateText();
	}
	/*
	* close application
	*/
	public void QuitGame()
    {
		soundManager.aPlay("menuButton");
        Application.Quit();
    }

	/* 
	* Create the help window 
	*/
	private void CreateText()
	{
		// The left panel gets the flight keys and the right panel the other functions. Both are
		// set to the same colour.
		string tmpStr = "HELP\n";
		tmpStr += "Navigation:\n";
		tmpStr += "Start Engines - Enter Key\n";
		tmpStr += "Turn Left - Left Arrow Key\n";
		tmpStr += "Turn Right - Right Arrow Key\n";
		tmpStr += "Dive - Up Arrow Key\n";
		tmpStr += "Ascend - Down Arrow Key\n";
		tmpStr += "Roll Left - 'A' Key\n";
		tmpStr += "Roll Right - 'D' Key\n";
		tmpStr += "Walking Pace - 'W' Key\n";
		tmpStr += "Power Increase - 'PgUp Key'\n";
		tmpStr += "Power Decrease - 'PgDn Key'\n";
		tmpStr += "\t\t\t\t\t\t\t\t\t\t\tEnter to exit";
		HelpTextLH.text = tmpStr;
		HelpTextLH.color = new Color(0f,255f,255f,255f);
		tmpStr = "\nOther Functions:\nMain Menu - 'F1'\n";
		tmpStr += "4 Camera View  'V' Key Toggle\n";
		tmpStr += "Weapon Select - 'R' Key Toggle\n";
		tmpStr += "Target Enemy - 'Tab' Key Toggle\n";
		tmpStr += "Shoot Weapon - 'Space Bar'\n";
		tmpStr += "Shield On/Off - 'S' Key Toggle\n";
		tmpStr += "Mouse for Monitor and Drop Down Windows\n";
		tmpStr += "For more in game help check out the \nCommanders Log files";
		HelpTextRH.text = tmpStr;
		HelpTextRH.color = new Color(0f,255f,255f,255f);

	}
	/* 
	* Create the option window 
	*/
	private void CreateOptions()
	{
		string tmpStr = "Options\n\n";
		tmpStr += "Credits:\n";
		tmpStr += "Unity3D\n";
		tmpStr += "ClassDev Forum\n";
		tmpStr += "ZenveLio\n";
		tmpStr += "\n\n\n\n\n\t\t\t\t\t\tEnter to exit";
		HelpTextLH.text = tmpStr;
		HelpTextLH.color = new Color(0f,255f,255f,255f);
	}

/* 
* Log File Browser
* This will display all the Commmanders Log files
* found and create a button for each one.
*/
public void OptLogFileBrowser()
{
	// Any exception, such as a file system error, is only logged, and any buttons not yet made are
	// skipped.
	try
	{
	string tmpPath = string.Empty;
	OptOpenFileText.text = string.Empty;
	var dataDisplay = ScreenReSize();
	string fileButtonText = string.Empty;

	
	// ExpandEnvironmentVariables fills in the user profile path, and backslashes become forward
	// slashes so one separator is used throughout.
	const string constPath = @"%USERPROFILE%\My Documents";
	string docPath = Environment.ExpandEnvironmentVariables(constPath);
	docPath = stringFunction.iStringReplace(docPath, @"\", @"/");
	string logFilePath = docPath + @"/ZenveLio/G5 Galactic Highway/Resources/LogFile/JamersonLog file.log";
	
	
		
	// When the log file is missing, each folder level is created in turn. Then a header line plus
	// one line per setupPlayer entry is written.
	if (!File.Exists(logFilePath)) 
		{
			Debug.LogWarning("Error: File path does not exist " + logFilePath);
			tmpPath = docPath  + "/ZenveLio/";
			var pMemory = setupPlayer();
			// Create the file.
			Directory.CreateDirectory(tmpPath);
			tmpPath += "G5 Galactic Highway/";
			Directory.CreateDirectory(tmpPath);
			tmpPath += "Resources/";
			Directory.CreateDirectory(tmpPath);
			tmpPath += "LogFile/";
			Directory.CreateDirectory(tmpPath);
			string str = "<G5 Galactic Highway Log File Version: 1>\n";
			for(int i =0; i< pMemory.Length; i++)
			{
				str += pMemory[i] + "\n";
			}
			// The loop leaves a trailing newline, and cutting one character removes it. For
			// example, "a\nb\n" becomes "a\nb".
			str = iStringLeft(str, str.Length - 1);
			iFileSaveText(logFilePath, str);
			// After writing, the file is checked again. If it is still absent, the
			// folder-permission help goes into OptOpenFileText.
			if (File.Exists(logFilePath)) 
			{
				Debug.LogWarning("New File Path created \n" + logFilePath);
			}
			else
			{
				string txtStr = "\nERROR:\nThe file path is required for the player to develope their own game history.";
				txtStr += "\n\nThe Game may not have the correct pimission to create the new folder.";
				txtStr += "\n\nTo correct this open the folders in your file manager, then check if the folders exist, if not create the Resource folder and inside that create the LogFile folder";
				txtStr += " as shown in the path listed below. Then restart the game. It will then create a file called JamersonLog file.log";
				txtStr += "\n\nfile path required: " + tmpPath;
				OptOpenFileText.text = txtStr;
				Debug.LogWarning("Error: No File path exist \n" + logFilePath);
			}

		
		}

		tmpPath = docPath  + "/ZenveLio/G5 Galactic Highway/Resources/LogFile/";
		// The folder is listed even if creation failed. A missing directory throws there and ends
		// in the catch.
		FileInfo[] texFile = new DirectoryInfo(tmpPath).GetFiles("*.log");
		OptOpenFileText.fontSize = 14;
		var tmpPos = OptScrollViewRect.transform.localPosition;
		// Buttons start at ScreenReSize's height and move down 40 units each. For example, y = 486
		// gives 486, 446, 406.
		tmpPos.y =  dataDisplay.y;
		float fWidth = Screen.width;
		foreach (FileInfo tFile in texFile)
		{
			fileButtonText = "\t" + tFile.Name;

			tmpPos.x =  dataDisplay.x + 180;
			Vector3 pos =  new Vector3(tmpPos.x, tmpPos.y, tmpPos.z);
			tmpPos.y -= 40;
			Button optButton = Instantiate(OptFileButton, pos, Quaternion.identity, OptScrollViewRect);
			// Re-parenting with worldPositionStays false keeps the local values, so the final
			// place is relative to the text object.
			optButton.transform.SetParent(OptOpenFileText.transform, false);
			optButton.GetComponentInChildren<Text>().text = fileButtonText;
			// optButton is a new local on each pass, so each listener passes its own button.
			optButton.onClick.AddListener(delegate { OnButtonClicked(optButton); });
		}
	}
	catch (Exception ex)
	{
		Debug.LogWarning("Debug Error: " + ex.Message);
	}
}
/* Log File Browser Button click event*/
public void OnButtonClicked(Button btnLevel)
{
	// Trim drops the leading tab added to each label.
	string tmp = btnLevel.GetComponentInChildren<UnityEngine.UI.Text>().text;
	tmp = tmp.Trim();
	OptOpenLogFile(tmp);
	
}
/* return the screen size */
private Vector2 ScreenReSize()
{
	// For example, a 1920×1080 screen and a 400-wide scroll rect give x = 1920 - 440 = 1480 and y
	// = 486.
	var x = Screen.width - (OptScrollViewRect.rect.width * 1.1f);
	var y = Screen.height * 0.45f;
	return new Vector2(x, y);
}


public void OptOpenLogFile(string fname)
{
	soundManager.aPlay("menuButton");
	// An empty name leaves PlayerPrefs unchanged. For example, "Ace-Log file.log" is stored as
	// "Ace".
	string tmpStr = iStringReplace(fname , "\t", string.Empty);
	if (tmpStr != string.Empty)
	{
		PlayerPrefs.SetString("pName" , iStringReplace(tmpStr, "-Log file.log", string.Empty));
	}

}
private void removeFileLinks()
{
	// FindObjectOfType skips inactive objects, so each pass finds a Button not yet hidden. If
	// fewer than three remain, it returns null.
	Button[] mbuttons = new Button[3];
	for (int i = 0; i < 3; i++)
	{
		mbuttons[i] = FindObjectOfType<Button>();
		mbuttons[i].GetComponent<CanvasRenderer>().gameObject.SetActive(false);
	}

}
/*  Not used, but if needed this takes the <br> tag and converts it to the next line 
	break txt string
*/
private void DisplayFile(string fileContent)
{
	// With lcase false the content is lowered first, so "<br>" in any case is detected.
	var sIdx = iStringFind(fileContent, "<br>", false);
	
	if (sIdx > -1)
	{
		fileContent = iStringReplace(fileContent, "<br>", "\n");
	}
}


/* If the player does not have a
player Available this routine 
will set up the player for the game.
*/
private string[] setupPlayer()
{
	// Each entry is a memory slot number and its value joined by a colon, ending with a closing
	// marker line. OptLogFileBrowser writes these as the new log file.
	string[] gText = new string[] { "180:1", "181:Jamerson", "182:ESLASOCE,51,188", "183:7", "184:Search", "185:0"
					, "186:5171", "187:Space Craft", "188:G5-Hyper Drive", "189:Pulse Laser", "190:10000", "191:N"
					, "192:1", "193:0", "194:1", "195:7", "196:ESLASOCE", "197:51", "198:188", "199:0", "200:5171", "201:3"
					, "202:2", "203:4", "204:17024", "205:9", "206:2", "207:4", "208:The world eslasoce is plagued by killer mountain monkey", "209:256"
					, "210:1", "211:Food, 102, 57, 0, 0", "212:Textiles, 516, 4, 0, 0", "213:Fuel, 645, 46, 0, 0"
					, "214:Slaves, 252, 8, 0, 0", "215:Liquor / Wines, 765, 33, 0, 0", "216:Luxuries, 423, 47, 0, 0", "217:Narcotics, 72, 11, 0, 0"
					, "218:Computers, 171, 27, 0, 0", "219:Machinery, 228, 19, 88, 45", "220:Metals, 672, 49, 0, 0", "221:Firearms, 486, 57, 63, 72"
					, "222:Electronics, 504, 22, 60, 24", "223:Minerals, 504, 47, 0, 0", "224:Gold, 699, 60, 0, 0", "225:Gem - Stones, 567, 60, 0, 0"
					, "226:Alien Items, 231, 42, 0, 0", "227:0", "228:0", "229:Escape Capsule, Safe Engineering, 1292, 6, 0"
					, "230:Ranger Escape Capsule, Safe Engineering, 13480, 6, 0", "231:Fuel Tank 8Ly, Star Flite, 104, 1, 0"
					, "232:Large Cargo Bay, Star Flite, 12160, 2, 0", "233:Large Fuel Capacity 20Ly, Star Filte, 1950, 2, 0"
					, "234:Homing Missile, Johnson & Co., 1450, 1, 2", "235:Pulse Laser, Ability Systems, 11320, 3, 0"
					, "236:Beam Laser, Ability Systems, 13480, 4, 2", "237:Energy Bomb, Ability Systems, 11980, 7, 0"
					, "238:Extra Energy Unit, Ability Systems, 13300, 8, 0", "239:Fuel Scoops, Rino - Javis - Manfacturing, 1195, 5, 0"
					, "240:Docking Computers, Electronic Overdrive, 13300, 9, 0", "241:G7 - Galactic Hyperdrive, Kelvin, 12040, 10, 0"
					, "242:Mining Lasers, VaporLasers, 13660, 10, 0", "243:Military Lasers, VaporLasers, 11680, 10, 0"
					, "244:0", "245:2999", "246:0", "247:FuelTank, 177, 8", "248:Missile, 30, 11, 0", "249:Large Cargo Bay, 137, 9, 0"
					, "250:162678.3, 4482.762", "251:668661.3, 70627.34", "252:739046.6, 78061.8", "253:1073377, 113375.5", "254:1372515, 144971.9"
					, "255:1442901, 152406.4", "255:1739234, 183706.5", "<G5 Galactic Highyway Log File End>"
	};
	return gText;
}

/* This routine will save the resources for a player and can also
be used to create an updated resource file
*/
public void iFileSaveText(string Filename, string saveText)
{
	// WriteAllText creates the file or overwrites an existing one.
	File.WriteAllText(Filename, saveText);
	Debug.LogWarning("File path exist \n" + Filename);
}

/* Overload sub string
*/
public string iStringLeft(string param, int length)
 {
	// Returns the first length characters only when the string is longer. For example, ("abc", 2)
	// gives "ab" but ("abc", 3) gives "-1".
	string nmStr = "-1";
    if (param.Length > length)
	{
		//get the length indicted too
		int Start =  0;
		return param.Substring(Start, length);
	}
	else 
	{
		return nmStr;
	}
}
/* String replace text
*/
public string iStringReplace(string inStr, string srtFind, string strChange)
{
	 return inStr.Replace(srtFind, strChange);
}
/* Split a string
*/
public string[] stringSplit(string inStr, string chr)
{
	// Each character of chr is a separate delimiter, so ",;" splits at either.
	char[] delimiter = chr.ToCharArray();  

	string[] text = inStr.Split(delimiter);
	return text;
}
/* Find a sting with in an existing string
*/
public int iStringFind(string inStr, string strFind, bool lcase)
{
	int retv = -1;
	
	// Only inStr is lowered, so strFind is matched as given.
	if (!lcase) {inStr = inStr.ToLower();}
	
	if (inStr.Length == 0) {return retv;}
	return inStr.IndexOf(strFind, 0); // the first match, or -1 when there is none
}
}// end Startmenucontrol Class
