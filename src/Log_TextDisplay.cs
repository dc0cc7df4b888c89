/*
 * Shows the commander log screen. It builds a summary from global slots 180 to 192 and lists the
 * .txt and .log files in a log folder under the user's Documents path as clickable buttons. A
 * clicked button shows that file's contents. The auto-save toggle mirrors slot 191, and
 * savePlayerData stores the typed name in slot 181 and writes a log file named after it.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using UnityEngine.UI;

public class Log_TextDisplay : MonoBehaviour {
    public gStringMemory stringMemory;
    public gStringFunction stringFunction;
    public FileFunctions fileFunction;
    public Text textHeader;
    public Text logContent;
    public Text OpenFileText;
    
    public GameObject scrollContent;
    
	public GameObject inputNameObj;
    public InputField inputName;
    public Button saveButton;
    public Toggle toggleAutoSave;

    public GameObject fileButton;
    
    /// <summary>
    /// Number of file buttons made by FileBrowser; ShowFileButton uses it to find button0 onward.
    /// </summary>
    int fLength;

    /// <summary>
    /// Set once the file buttons exist, so later openings reuse them and the folder is not scanned
    /// again.
    /// </summary>
    private bool bButton;
    private SoundManager soundManager;

    // Start is called before the first frame update
    void Start()
    {
        soundManager = FindObjectOfType<SoundManager>();
        toggleAutoSave.onValueChanged.AddListener(delegate
        {
            ToggleValueChanged(toggleAutoSave);
        });
        string autoSave = stringMemory.iGlobalStringGet(191);
        // Setting isOn after adding the listener fires it whenever the value changes, which
        // rewrites slot 191 and redraws the log.
        if (autoSave == "Y") { toggleAutoSave.isOn = true; }
        else { toggleAutoSave.isOn = false; }
    }
	
    public void OpenLogTextDisplay()
    {
        OpenFileText.text = string.Empty;
        OpenFileText.enabled = true;
        logContent.text = string.Empty;
        saveButton.enabled = true;
        inputNameObj.SetActive(true);
        toggleAutoSave.enabled = true;
    }
	
	public void textDisplay()
    {
        OpenLogTextDisplay();
        textHeader.text = "Commander Log Files";
        textHeader.color = new Color(0, 255, 255, 255);
        logContent.lineSpacing = 1.25f;
        logContent.enabled = true;
        FileBrowser();
        CommanderLog();
    }
    
	void DisplayFile(string fileContent)
    {
        // Every <br> in a file is shown as a line break.
        int makeNewline =  stringFunction.iStringFind(fileContent, @"<br>", false);
        if (makeNewline > -1)
        {
            fileContent = stringFunction.iStringReplace(fileContent, @"<br>", "\n");
        }
        OpenFileText.text = fileContent;
        OpenFileText.color = new Color(0, 255, 255, 255);
        OpenFileText.lineSpacing = 1.1f;
        OpenFileText.enabled = true;
    }
	
    void CommanderLog()
    {
        // Index i holds slot 180 + i. For example, index 1 is the commander name from slot 181 and
        // index 11 is the auto-save flag from slot 191.
        string[] sMemory = getGlobalMemory();
        // Only the first comma field of slots 187 and 188 is shown.
        string[] sBuffer = stringFunction.iStringSplit(sMemory[7], ",");
        string[] Weapons = stringFunction.iStringSplit(sMemory[8], ",");
        inputName.text = sMemory[1];
        string sv0 = "\nMission Data: ";
        sv0 += " Commander's Log: " + sMemory[0];
        sv0 += "\n\nCommander: (name): ";
        sv0 += "\n\nPlanet Name: " + sMemory[2];
        sv0 += "\nDocked Location: " + sMemory[3];
        sv0 += "\nMission Target: " + sMemory[4];
        sv0 += "\nDistance to Target: " + sMemory[5];
        sv0 += "\nFuel Resources " + sMemory[6];
        sv0 += "\nSpace Craft: " + sBuffer[0];
        sv0 += "\nWeapons:" + Weapons[0];
        sv0 += "\nSpace Craft: " + sMemory[9];
        sv0 += "\nCredit Balance: " + sMemory[10];
        sv0 += "\nGalaxy Sector: " + sMemory[12];
        sv0 += "\n\n\nAuto Save Log Y/N: " + sMemory[11];
        // Slot 160 is set to Pirate by the hyperspace jump when pirates control the destination.
        string Danger = stringMemory.iGlobalStringGet(160);
        if (Danger == "Pirate")
        {
            sv0 += "\n\n\nWARNING: Pirates operating in this system.";
        }
        logContent.color = new Color(0, 255, 255, 255);
        logContent.text = sv0;
        logContent.lineSpacing = 1.1f;
        logContent.enabled = true;
    }

    string[] getGlobalMemory()
    {
        string[] myInformation = new string[13];
        for (int i = 0; i < 13; i++)
        {
            myInformation[i] = stringMemory.iGlobalStringGet(180 + i);
        }
        return myInformation;
    }
    void ToggleValueChanged(Toggle change)
    {
        if (toggleAutoSave.isOn)
        {
            stringMemory.iGlobalStringSet("Y", 191);
        }
        else
        {
            stringMemory.iGlobalStringSet("N", 191);
        }
        CommanderLog();
    }
    
    public void savePlayerData()
    {
        soundManager.aPlay("menuButton");
        string fileName = inputName.text;
        stringMemory.iGlobalStringSet(fileName, 181);
        fileName += "-Log file.log";
        // The Documents path has its backslashes turned into forward slashes before the log folder
        // is appended.
        string ePath = System.Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\My Documents");
        ePath = stringFunction.iStringReplace(ePath, @"\", @"/");
        string myPath = ePath + "/ZenveLio/G5 Galactic Highway/Resources/LogFile/";
        myPath += fileName;
        // Deleting first means a log of the same name is replaced rather than kept.
        fileFunction.DeleteFile(myPath);
        fileFunction.SaveLogFile(myPath);
    }
    
    public void FileBrowser()
    {
        if (bButton == false) {
            bButton = true;
            OpenFileText.text = string.Empty;
            string b = string.Empty;
            string ePath = System.Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\My Documents");
            ePath = stringFunction.iStringReplace(ePath, @"\", @"/");
            string myPath = ePath + "/ZenveLio/G5 Galactic Highway/Resources/LogFile/";
            DirectoryInfo TextF = new DirectoryInfo(myPath);
            // A missing folder gives an empty list instead of an error, so no buttons are made.
            FileInfo[] textFS = TextF.Exists ? TextF.GetFiles("*.txt").Concat(TextF.GetFiles("*.log")).ToArray() : new FileInfo[0];

            int LFSlength = textFS.Length;
            fLength = LFSlength;
            Vector3 myPos = OpenFileText.transform.localPosition;
            // Buttons stack downward 95 units apart, so the first sits at y 305.
            myPos.y = 400;

            scrollContent.transform.localPosition = new Vector3(0, -1450, 0);
            int i = 0;
            foreach (FileInfo f in textFS)
            {
                b = "\t" + f.Name;
                myPos.x = 0;
                myPos.y -= 95;
                Vector3 myPosition = new Vector3(myPos.x, myPos.y, myPos.z);
                GameObject newButton = Instantiate(fileButton, myPosition, Quaternion.identity);
                newButton.transform.SetParent(OpenFileText.transform, false);

                newButton.transform.localScale = new Vector3(1.25F, 1.25F, 1.25F);
                Button button = newButton.GetComponent<Button>();
                // ShowFileButton searches for these names, and the label's leading tab is stripped
                // again by OpenTextFile to recover the file name.
                button.name = "button" + i;
                button.GetComponentInChildren<Text>().text = b;
                button.onClick.AddListener(() => OnButtonClicked(button));
                i++;
                if (i > LFSlength) { i = LFSlength - 1; }
            }
        }
        ShowFileButton(true);
    }
    
    void ShowFileButton(bool visible)
    {
        // Finds buttons under the object tagged FileContentText by name, so their parent must
        // carry that tag.
        GameObject goPanel = GameObject.FindWithTag("FileContentText");
        GameObject button;
        for (int i = 0; i < fLength; i++)
        {
            button = goPanel.transform.Find("button" + i).gameObject;
            button.SetActive(visible);
        }
    }
    
    public void OnButtonClicked(Button btnLevel)
    {
        soundManager.aPlay("menuButton");
        OpenTextFile(btnLevel.GetComponentInChildren<Text>().text);
    }
    Vector2 ScreenReSize()
    {
        float newWidth = Screen.width * 0.495f;
        float newHeight = Screen.height;

        return new Vector2(newWidth, newHeight);
    }

    public void OpenTextFile(string fname)
    {
        ShowFileButton(false);
        string ePath = System.Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\My Documents");
        ePath = stringFunction.iStringReplace(ePath, @"\", @"/");
        fname = stringFunction.iStringReplace(fname, "\t", string.Empty);
        string myPath = ePath + "/ZenveLio/G5 Galactic Highway/Resources/LogFile/" + fname;
        string fileContents = "Error no file was loaded " + myPath;
        // If the file is missing, its folder is created and the error text with the path is shown
        // instead.
        if (File.Exists(myPath))
        {
            fileContents = fileFunction.iFileLoadText(myPath);
        }
        else
        {
            Debug.Log("Error: File path does not exist " + myPath);
            Directory.CreateDirectory(Path.GetDirectoryName(myPath));
            Debug.Log("New File path created \n" + myPath);
        }
        DisplayFile(fileContents);
    }
    /// <summary>
    /// Hides the editing controls but leaves the file buttons in place for the next opening.
    /// </summary>
    public void CloseLogTextDisplay()
    { 
        OpenFileText.text = string.Empty;
        logContent.text = string.Empty;
        saveButton.enabled = false;
        inputNameObj.SetActive(false);
        toggleAutoSave.enabled = false;
    }
}
