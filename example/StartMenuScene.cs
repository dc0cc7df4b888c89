// Scene 0, the start menu, as the editor would hold it.
using UnityEngine;
using UnityEngine.UI;

public static class StartMenuScene
{
    public static void Build()
    {
        Kit.NewScene();
        var sound = Kit.Add<SoundManager>("SoundManager");
        sound.sounds = new[] { Kit.Sound("Vortex", true), Kit.Sound("menuButton") };

        var canvas = Kit.UI("Canvas", null);
        canvas.AddComponent<Canvas>();
        var menuPanel = Kit.UI("MenuPanel", canvas.transform);
        var play = Kit.Button("PlayButton", menuPanel.transform, "Play");
        var help = Kit.Button("HelpButton", menuPanel.transform, "Help");
        var options = Kit.Button("OptionButton", menuPanel.transform, "Options");
        var quitButton = Kit.Button("QuitButton", menuPanel.transform, "Quit");
        var back = Kit.Button("ReturnButton", canvas.transform, "Return");
        var helpLH = Kit.Text("HelpTextLH", canvas.transform);
        var helpRH = Kit.Text("HelpTextRH", canvas.transform);

        var scrollView = Kit.UI("OptScrollView", canvas.transform);
        // The browser's file buttons are made at Start, under texts that stay active.
        var viewRect = (RectTransform)Kit.UI("OptScrollViewRect", canvas.transform).transform;
        viewRect.sizeDelta = new Vector2(400, 300);
        var fileText = Kit.Text("OptOpenFileText", viewRect);
        var dropdownObject = Kit.UI("SkyboxDropdown", scrollView.transform);
        var dropdown = dropdownObject.AddComponent<Dropdown>();
        dropdown.AddOptions(new System.Collections.Generic.List<string> { "Skybox Blue", "Skybox Red", "Skybox Green" });
        var changer = dropdownObject.AddComponent<SkyboxChanger>();
        changer.Skyboxes = new[] { Kit.Mat("Skybox Blue"), Kit.Mat("Skybox Red"), Kit.Mat("Skybox Green") };
        dropdown.onValueChanged.AddListener(i => changer.ChangeSkybox());

        var fileButton = Kit.Prefab(Kit.Button("OptFileButton", null, ""));

        var menu = Kit.Add<StartMenuControl>("StartMenuControl");
        menu.PlayButton = play;
        menu.HelpButton = help;
        menu.OptionButton = options;
        menu.QuitButton = quitButton;
        menu.ReturnButton = back;
        menu.OptScrollView = scrollView;
        menu.Set("MenuPanel", menuPanel);
        menu.Set("stringFunction", Kit.Asset<gStringFunction>());
        menu.Set("HelpTextLH", helpLH);
        menu.Set("HelpTextRH", helpRH);
        menu.OptOpenFileText = fileText;
        menu.OptFileButton = fileButton;
        menu.OptScrollViewRect = viewRect;
        menu.skybox = changer.Skyboxes[0];
        play.onClick.AddListener(menu.StartGame);
        help.onClick.AddListener(menu.ShowHelp);
        options.onClick.AddListener(menu.ShowOptions);
        quitButton.onClick.AddListener(menu.QuitGame);
        back.onClick.AddListener(menu.clearObjects);
    }
}
