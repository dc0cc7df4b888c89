// Does Unity's part of the game: makes the scenes, runs the frames, takes typed commands and
// prints what the screen shows (texts that appear or change, and `look`).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    readonly TextWriter output;
    readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    bool quit;

    public bool Ended => quit || Engine.QuitRequested;

    /// <summary>After a key command the keys are up for half a second, a player's pace between keystrokes,
    /// so that the game's own key delays have passed before the next command.</summary>
    public const int ReleaseFrames = 30;

    /// <summary>The project's root: the folder that holds ProjectSettings.</summary>
    public static string Root
    {
        get
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "ProjectSettings"))) return dir.FullName;
            return Directory.GetCurrentDirectory();
        }
    }

    public Host(TextWriter output)
    {
        this.output = output;
        // Engine state is reset and the random generator seeded with 1, so every run repeats the
        // same sequence. Scene 0 is loaded and one frame is run so that its texts exist before the
        // first report.
        Engine.Reset();
        Engine.Out = output;
        UnityEngine.Random.InitState(1);
        Application.dataPath = Path.Combine(Root, "stubs");
        Input.ReadSettings(Path.Combine(Root, "ProjectSettings", "InputManager.txt"));
        Engine.AddScene(0, StartMenuScene.Build);
        Engine.AddScene(1, GameScene.Build);
        SceneManager.LoadScene(0);
        Engine.Frame();
        ReportTexts();
    }

    public void Run(string line)
    {
        // The first word picks the command. The rest is everything after it, trimmed, with its
        // inner spaces kept: "type Name John Smith" gives field "Name" and text "John Smith".
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        switch (words[0])
        {
            case "quit": quit = true; return;
            // Wait takes seconds at 60 frames each, so "wait 1.5" runs 90 frames. The invariant
            // culture makes the dot the decimal separator on any locale.
            case "wait": Frames((int)Math.Round(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
            // Show and look return before ReportTexts, so they leave the record of reported texts
            // unchanged; quit does too.
            case "show": Show(); return;
            case "look": Look(); return;
            case "click": Click(rest); break;
            case "type": Type(words.Length > 1 ? words[1] : "", words.Length > 2 ? rest.Substring(words[1].Length).Trim() : ""); break;
            case "pick": Pick(words.Length > 1 ? words[1] : "", words.Length > 2 ? int.Parse(words[2]) : 0); break;
            case "mouse": Mouse(words); break;
            // Any other first word is read as key names.
            default: Keys(words); break;
        }
        ReportTexts();
    }

    void Frames(int count)
    {
        // This stops early once the engine has a quit request, so no frames run after the game
        // quits.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    void Keys(string[] words)
    {
        var keys = new List<KeyCode>();
        foreach (var name in words[0].Split('+'))
        {
            // Names are joined by '+', so "LeftShift+W 20" holds both keys for 20 frames. Matching
            // is case-sensitive. Numeric names are refused because Enum.TryParse would accept them
            // as raw KeyCode values.
            if (!Enum.TryParse(name, false, out KeyCode key) || int.TryParse(name, out _))
            {
                output.WriteLine("unknown command: " + string.Join(" ", words));
                return;
            }
            keys.Add(key);
        }
        int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
        Input.Hold(keys);
        Frames(frames);
        // Each key command takes its frames plus ReleaseFrames: "W 5" runs 35 frames in all.
        Input.Hold(new KeyCode[0]);
        Frames(ReleaseFrames);
    }

    static IEnumerable<T> Active<T>() where T : Component =>
        Engine.AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());

    void Click(string name)
    {
        // A button is matched first by object name, then by the trimmed text of its child Text.
        var button = Active<Button>().FirstOrDefault(b => b.name == name)
            ?? Active<Button>().FirstOrDefault(b => b.GetComponentInChildren<Text>() != null && b.GetComponentInChildren<Text>().text.Trim() == name);
        var toggle = Active<Toggle>().FirstOrDefault(t => t.name == name);
        Dropdown dropdown = null;
        int option = -1;
        foreach (var d in Active<Dropdown>())
        {
            option = d.options.FindIndex(o => o.text == name);
            if (option >= 0) { dropdown = d; break; }
        }
        // When several controls match, a button wins over a toggle, and a toggle over a dropdown
        // option.
        if (button != null) button.onClick.Invoke();
        else if (toggle != null) toggle.isOn = !toggle.isOn;
        else if (dropdown != null) dropdown.value = option;
        else { output.WriteLine("nothing to click: " + name); return; }
        Frames(1);
    }

    void Type(string name, string text)
    {
        var field = Active<InputField>().FirstOrDefault(f => f.name == name);
        if (field == null) { output.WriteLine("no input field: " + name); return; }
        field.text = text;
        field.onEndEdit.Invoke(text);
        Frames(1);
    }

    void Pick(string name, int option)
    {
        // Pick matches the dropdown by object name and sets its value to the option index, where
        // click matches by option text.
        var dropdown = Active<Dropdown>().FirstOrDefault(d => d.name == name);
        if (dropdown == null) { output.WriteLine("no dropdown: " + name); return; }
        dropdown.value = option;
        Frames(1);
    }

    void Mouse(string[] words)
    {
        // Mouse expects x and y screen coordinates; a fourth word "click" also clicks there.
        Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
        if (words.Length > 3 && words[3] == "click") Input.Click();
        Frames(1);
    }

    /// <summary>
    /// Continuation lines of a multi-line text are indented four spaces under the name.
    /// </summary>
    static string Format(Text t) => "[" + t.name + "] " + t.text.Replace("\n", "\n    ");

    /// <summary>Prints each text that appeared or changed since the last command.</summary>
    void ReportTexts()
    {
        var now = Active<Text>().Where(t => t.enabled).ToList();
        // Texts no longer active or enabled are forgotten, so if one returns it is printed again.
        foreach (var gone in shown.Keys.Except(now).ToList()) shown.Remove(gone);
        foreach (var t in now)
        {
            if (shown.TryGetValue(t, out var before) && before == t.text) continue;
            shown[t] = t.text;
            // Blank texts are recorded but not printed, so when one later gets content it counts
            // as changed and is printed.
            if (t.text.Trim().Length > 0) output.WriteLine(Format(t));
        }
    }

    void Show()
    {
        foreach (var t in Active<Text>().Where(t => t.enabled && t.text.Trim().Length > 0))
            output.WriteLine(Format(t));
    }

    /// <summary>The renderer's plain stand-in: what the active camera sees.</summary>
    void Look()
    {
        // The camera with the highest depth is taken as the one on screen.
        var cam = Camera.allCameras.OrderByDescending(c => c.depth).FirstOrDefault();
        if (cam == null) { output.WriteLine("camera: none"); return; }
        output.WriteLine("camera: " + cam.name);
        foreach (var r in Active<Renderer>().Where(r => r.enabled))
        {
            var v = cam.WorldToViewportPoint(r.transform.position);
            // A renderer is listed only if its position falls inside the viewport, between 0 and 1
            // on both axes, and between the clip planes. Its x and y are printed to two decimals
            // and its depth to one.
            if (v.z < cam.nearClipPlane || v.z > cam.farClipPlane || v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) continue;
            output.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "  {0} {1:F2} {2:F2} {3:F1}", r.name, v.x, v.y, v.z));
        }
    }
}
