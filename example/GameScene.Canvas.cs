// Scene 1: part of the game scene (see GameScene.cs).
// The canvas: monitors, modal windows (log, mission star map, equipment, market), the closest
// planets window, radar, attitude indicator and the target HUD.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    /// <summary>
    /// Builds the whole UI under one root and wires its scripts to the shared assets and to each
    /// other; objects passed to Put are registered so the Link methods can fetch them by name.
    /// Fields that point at the ship or the cameras stay empty here and are filled by LinkCanvas.
    /// </summary>
    static void BuildCanvas()
    {
        // Each of these locals is handed to several scripts below, so the monitors, star field,
        // log, market, equipment and planets windows all get the same references.
        var memory = Kit.Asset<gStringMemory>();
        var strings = Kit.Asset<gStringFunction>();
        var maths = Kit.Asset<gMathFunctions>();
        var files = Kit.Asset<FileFunctions>();
        var mouse = Kit.Asset<MouseManager>();

        // A null parent makes this the root; everything else in this method hangs under ct or is a
        // parentless prefab template.
        var canvasObject = Kit.UI("Canvas", null);
        var canvas = canvasObject.AddComponent<Canvas>();
        var canvasMode = canvasObject.AddComponent<CanvasModeControl>();
        // ModalWindowsControl.Start may change the mode before CanvasModeControl.Start runs.
        canvasMode.m_Canvas = canvas;
        // LinkShip fetches this object as Get<GameObject>("Canvas") and hands it to the target
        // lock.
        Put(canvasObject);
        var ct = canvasObject.transform;
        ((RectTransform)ct).sizeDelta = new Vector2(Screen.width, Screen.height);   // as a screen-space canvas spans the screen

        // The top line: the target lock's messages.
        Put(Kit.Text("HeaderText", ct));

        // ---- the three monitor panels, and the buttons that slide them
        var monitors = Kit.UI("MonitorWindowControl", ct);
        // Siblings are created in this order, and in Unity UI later siblings draw on top, so the
        // cockpit panel is drawn over the right and left ones.
        var monitorRH = Panel("MonitorsPanelRH", monitors.transform);
        var monitorLH = Panel("MonitorsPanelLH", monitors.transform);
        var monitor = Panel("MonitorsPanel", monitors.transform);
        // "Ship damage N" is written here, found by its tag.
        Put(Kit.Text("MonitorLHDialogue", monitorLH.transform)).gameObject.tag = "MonitorLHDialogue";
        // The same three panels are also handed to ModalWindowsControl further down, so both
        // controls hold references to them.
        var monitorControl = monitors.AddComponent<MonitorWindowControl>();
        monitorControl.stringMemory = memory;
        monitorControl.Set("modalWindowRH", monitorRH);
        monitorControl.Set("modalWindowLH", monitorLH);
        monitorControl.Set("modalWindow", monitor);
        // Each button is wired only to its own Show method; the labels are what the player reads.
        var monitorRHButton = LabelledButton("MonitorRHButton", monitors.transform, "Right Monitor");
        var monitorLHButton = LabelledButton("MonitorLHButton", monitors.transform, "Left Monitor");
        var monitorButton = LabelledButton("MonitorButton", monitors.transform, "Cockpit Monitor");
        monitorRHButton.onClick.AddListener(monitorControl.ShowWindowRH);
        monitorLHButton.onClick.AddListener(monitorControl.ShowWindowLH);
        monitorButton.onClick.AddListener(monitorControl.ShowWindow);
        Put(monitors);

        // ---- the modal window: headers with their open buttons, and the window they share
        var modalObject = Kit.UI("ModalWindowsControl", ct);
        // Headers, window and close buttons all sit under mt, so the modal control owns one
        // subtree.
        var mt = modalObject.transform;
        // Each header holds just one open button; ModalWindowsControl gets the headers, not the
        // buttons.
        var logHeader = Kit.UI("LogHeader", mt);
        var missionHeader = Kit.UI("MissionHeader", mt);
        var equipmentHeader = Kit.UI("EquipmentHeader", mt);
        var marketHeader = Kit.UI("MarketHeader", mt);
        var logButton = LabelledButton("LogButton", logHeader.transform, "Log");
        var missionButton = LabelledButton("MissionButton", missionHeader.transform, "Mission");
        var equipmentButton = LabelledButton("EquipmentButton", equipmentHeader.transform, "Equipment");
        var marketButton = LabelledButton("MarketButton", marketHeader.transform, "Market");

        // One window serves all four modes: they share the same header, content, text area and
        // footer Text objects, so whichever script ran last decides what is shown.
        var window = Panel("ModalWindow", mt);
        var wt = window.transform;
        var windowHeader = Kit.Text("ModalHeaderText", wt);
        var windowContent = Kit.Text("ModalContentText", wt);
        // Log, market and equipment write their page here.
        var windowText = Kit.Text("ModalTextArea", wt);
        var windowFooter = Kit.Text("ModalFooterText", wt);
        // All four close buttons live in the shared window; which one ModalWindowsControl shows
        // depends on the mode it opened.
        var closeLog = LabelledButton("CloseLogButton", wt, "Close Log");
        // Put only this close button, because LinkCanvas fetches it as
        // Get<Button>("CloseMissionButton") to add the camera switch.
        var closeMission = Put(LabelledButton("CloseMissionButton", wt, "Close Mission"));
        var closeEquipment = LabelledButton("CloseEquipmentButton", wt, "Close Equipment");
        var closeMarket = LabelledButton("CloseMarketButton", wt, "Close Market");

        // The mission star map: a button per star of the sector, made by CreateStarField.
        var starField = Kit.UI("StarFieldPanel", wt);
        var starFieldScript = starField.AddComponent<CreateStarField>();
        starFieldScript.stringMemory = memory;
        starFieldScript.stringFunction = strings;
        starFieldScript.mathFunctions = maths;
        starFieldScript.dataSystem = Kit.Asset<gDataSystem>();
        // A parentless template: the Image is set as the Button's target graphic so the button has
        // a graphic to tint on hover and press.
        var starButton = Kit.UI("StarButton", null);
        starButton.AddComponent<Button>().targetGraphic = starButton.AddComponent<Image>();
        Kit.Text("StarName", starButton.transform);
        // The script is given the prefab's GameObject, not the template built just above.
        starFieldScript.starButton = Kit.Prefab(starButton.transform).gameObject;

        // The commander log's file browser: the file buttons are made under LogFileText.
        var fileBrowser = Kit.UI("LogFileBrowser", wt);
        var scrollContent = Kit.UI("LogScrollContent", fileBrowser.transform);
        var fileText = Kit.Text("LogFileText", scrollContent.transform);
        // The field reference further down and this tag point at the same Text.
        fileText.gameObject.tag = "FileContentText";
        var nameInputObject = Kit.UI("NameInput", fileBrowser.transform);
        // An InputField shows typed text only through its textComponent, so that child Text is
        // required for the name to be seen.
        var nameInput = nameInputObject.AddComponent<InputField>();
        nameInput.targetGraphic = nameInputObject.AddComponent<Image>();
        nameInput.textComponent = Kit.Text("NameInputText", nameInputObject.transform);
        var autoSaveObject = Kit.UI("AutoSaveToggle", fileBrowser.transform);
        var autoSave = autoSaveObject.AddComponent<Toggle>();
        autoSave.targetGraphic = autoSaveObject.AddComponent<Image>();
        Kit.Text("AutoSaveLabel", autoSaveObject.transform, "Auto Save Log");
        var saveLog = LabelledButton("SaveLogButton", fileBrowser.transform, "Save Log");
        // Like the star button, this is a parentless prefab; the log script receives its
        // GameObject as the template for file buttons.
        var fileButton = Kit.Prefab(LabelledButton("LogFileButton", null, ""));

        // The markets' pictures and buttons. No onClick: the scripts read a click on Save through
        // MouseManager over the screen area (99, 7, 50, 24) and tint its Image; Next and Prev only
        // get hidden.
        var marketImage = Kit.UI("MarketImage", wt);
        // Both pictures start hidden.
        marketImage.AddComponent<RawImage>();
        marketImage.SetActive(false);
        var marketSave = LabelledButton("MarketSaveButton", wt, "Save").gameObject;
        var marketNext = LabelledButton("MarketNextButton", wt, "Next").gameObject;
        var marketPrev = LabelledButton("MarketPrevButton", wt, "Prev").gameObject;
        var equipmentImage = Kit.UI("EquipmentImage", wt);
        equipmentImage.AddComponent<RawImage>();
        equipmentImage.SetActive(false);
        var equipmentSave = LabelledButton("EquipmentSaveButton", wt, "Save").gameObject;
        var equipmentNext = LabelledButton("EquipmentNextButton", wt, "Next").gameObject;
        var equipmentPrev = LabelledButton("EquipmentPrevButton", wt, "Prev").gameObject;

        // Everything ModalWindowsControl switches on or off is handed to it here, including the
        // monitor panels, so opening a window can also affect the monitors.
        var modalControl = modalObject.AddComponent<ModalWindowsControl>();
        modalControl.Set("closeButtonLog", closeLog);
        modalControl.Set("closeButtonMis", closeMission);
        modalControl.Set("closeButtonEqu", closeEquipment);
        modalControl.Set("closeButtonMar", closeMarket);
        modalControl.Set("modalHeaderLog", logHeader);
        modalControl.Set("modalHeaderMission", missionHeader);
        modalControl.Set("modalHeaderEquipment", equipmentHeader);
        modalControl.Set("modalHeaderMarket", marketHeader);
        modalControl.Set("modalWindow", window);
        modalControl.Set("MonitorsPanelRH", monitorRH);
        modalControl.Set("MonitorsPanelLH", monitorLH);
        modalControl.Set("MonitorsPanel", monitor);
        modalControl.starFieldPanel = starField;
        modalControl.canvasMode = canvasMode;
        modalControl.textHeader = windowHeader;
        // textArea is the content Text, which the star map also writes; the log, market and
        // equipment write the separate ModalTextArea instead, passed as textAreaObject.
        modalControl.textArea = windowContent;
        modalControl.FileBrowser = fileBrowser;
        modalControl.textAreaObject = windowText.gameObject;
        // The name field shows only with the log window.
        modalControl.playerName = nameInputObject;
        Put(modalObject);

        // ---- the scripts behind the windows
        var starMap = Kit.Add<MissionStarMap>("MissionStarMap", ct);
        starMap.stringMemory = memory;
        starMap.textHeader = windowHeader;
        starMap.textContent = windowContent;
        starMap.starFieldPanel = starField;
        starMap.panelStarScript = starFieldScript;
        starMap.ChangeMode = canvasMode;
        Put(starMap);

        // The log gets both the file browser parts and the shared window Texts; its save button is
        // wired at the end of this block.
        var log = Kit.Add<Log_TextDisplay>("Log_TextDisplay", ct);
        log.stringMemory = memory;
        log.stringFunction = strings;
        log.fileFunction = files;
        log.textHeader = windowHeader;
        log.logContent = windowText;
        log.OpenFileText = fileText;
        log.scrollContent = scrollContent;
        log.inputNameObj = nameInputObject;
        log.inputName = nameInput;
        log.saveButton = saveLog;
        log.toggleAutoSave = autoSave;
        log.fileButton = fileButton.gameObject;
        Put(log);

        // MarketTradeAccess and EquipmentMarket are set up the same way, differing in their own
        // Save, Next and Prev objects and picture.
        var market = Kit.Add<MarketTradeAccess>("MarketTradeAccess", ct);
        market.stringMemory = memory;
        market.stringFunction = strings;
        market.fileFunctions = files;
        market.OBJ = mouse;
        // The same economy asset is also handed to HyperSpaceJump in the ship part.
        market.MarketEconomy = Kit.Asset<MarketGenerateEconomy>();
        market.textHeader = windowHeader;
        market.textAreaObj = windowText;
        market.textFooter = windowFooter;
        market.Set("SaveButton", marketSave);
        market.Set("NextButton", marketNext);
        market.Set("PrevButton", marketPrev);
        market.m_RawImage = marketImage;
        market.mainCanvas = canvas;
        // This cast, like the one on ct, throws InvalidCastException unless Kit.UI gave the window
        // a RectTransform.
        market.ModalWindowRT = (RectTransform)wt;
        Put(market);

        var equipment = Kit.Add<EquipmentMarket>("EquipmentMarket", ct);
        equipment.fileFunctions = files;
        equipment.stringMemory = memory;
        equipment.stringFunction = strings;
        equipment.OBJ = mouse;
        equipment.textHeader = windowHeader;
        equipment.textAreaObj = windowText;
        equipment.textFooter = windowFooter;
        equipment.Set("SaveButton", equipmentSave);
        equipment.Set("NextButton", equipmentNext);
        equipment.Set("PrevButton", equipmentPrev);
        equipment.m_RawImage = equipmentImage;
        equipment.mainCanvas = canvas;
        equipment.ModalWindowRT = (RectTransform)wt;
        Put(equipment);

        // Each open button gets two listeners, and a UnityEvent runs them in the order added:
        // ModalWindowsControl shows the window first, then the script fills it.
        logButton.onClick.AddListener(modalControl.ShowWindowLog);
        logButton.onClick.AddListener(log.textDisplay);
        missionButton.onClick.AddListener(modalControl.ShowWindowMis);
        missionButton.onClick.AddListener(starMap.setDisplay);
        equipmentButton.onClick.AddListener(modalControl.ShowWindowEqu);
        equipmentButton.onClick.AddListener(equipment.openEquipMarket);
        marketButton.onClick.AddListener(modalControl.ShowWindowMar);
        marketButton.onClick.AddListener(market.openMarket);
        // Closing likewise runs CloseWindow before the script's own close; the mission close has
        // no script close here, and LinkCanvas appends its camera switch after CloseWindow.
        closeLog.onClick.AddListener(modalControl.CloseWindow);
        closeLog.onClick.AddListener(log.CloseLogTextDisplay);
        closeMission.onClick.AddListener(modalControl.CloseWindow);
        closeEquipment.onClick.AddListener(modalControl.CloseWindow);
        closeEquipment.onClick.AddListener(equipment.CloseEquipment);
        closeMarket.onClick.AddListener(modalControl.CloseWindow);
        closeMarket.onClick.AddListener(market.CloseMarket);
        // Save is the only file browser control wired here; the auto save toggle is only handed to
        // the log script.
        saveLog.onClick.AddListener(log.savePlayerData);

        // ---- the closest planets window, hidden until PlanetsButton opens it
        var planetsWindow = Kit.UI("getClosePlanets", ct);
        var planets = planetsWindow.AddComponent<getClosePlanets>();
        planets.stringFunction = strings;
        planets.mathFunctions = maths;
        planets.stringMemory = memory;
        planets.textHeader = Kit.Text("PlanetsHeaderText", planetsWindow.transform);
        planets.textData = Kit.Text("PlanetsDataText", planetsWindow.transform);
        var closePlanets = LabelledButton("ClosePlanetsButton", planetsWindow.transform, "Close Planets");
        closePlanets.onClick.AddListener(planets.closedWindow);
        // Starts inactive; the Planets button's first listener activates it before OpenWindow
        // runs.
        planetsWindow.SetActive(false);
        var planetsButton = LabelledButton("PlanetsButton", ct, "Planets");
        // The lambda captures planetsWindow, so this button always reopens this same object.
        planetsButton.onClick.AddListener(() => planetsWindow.SetActive(true));
        planetsButton.onClick.AddListener(planets.OpenWindow);
        Put(planets);

        // ---- radar: each makeRadarObject gets a RadarIcon and a RadarText with its name here
        var radar = Kit.UI("RadarPanel", ct).AddComponent<Radar>();
        radar.stringMemory = memory;
        Put(radar);
        // LinkWorld fetches these as Get<Image>("RadarIcon") and Get<GameObject>("RadarText") and
        // gives both to the pirate's and the missile's makeRadarObject.
        Put(Kit.Prefab(Kit.UI("RadarIcon", null).AddComponent<Image>()));
        Put(Kit.Prefab(Kit.Text("RadarText", null)));
        // HyperSpaceJump puts a copy on the radar panel at the portal's place.
        var portal = Kit.UI("RadarPortal", null);
        portal.AddComponent<Image>();
        Kit.Text("RadarPortalText", portal.transform, "Hyperspace Portal");
        // LinkShip hands this prefab to HyperSpaceJump as "RadarPortal", along with the RadarPanel
        // it is copied onto.
        Put(Kit.Prefab(portal.transform).gameObject);

        // ---- HUD
        var reticle = Kit.UI("RedRectal", ct);
        // LinkShip gives this red Image to RectalPosition as recImage and to HyperSpaceJump as
        // "RedRectal".
        reticle.AddComponent<Image>().color = Color.red;
        Put(reticle);
        // TargetLockOnSystem hides this one and moves a copy of it onto the target.
        Put(Kit.UI("TargetHUD", ct)).AddComponent<Image>();
        // A prefab that is not Put: only the attitude indicator receives it, as "GOlevelInd".
        var level = Kit.Prefab(Kit.UI("LevelIndicator", null).AddComponent<Image>());
        var attitude = Kit.UI("ShipAttitudeIndicator", ct).AddComponent<ShipAttitudeIndicator>();
        attitude.Set("GOlevelInd", level.gameObject);
        Put(attitude);
    }

    /// <summary>
    /// Second pass, run once the named objects exist, including "G5PlayerShip" and "CameraManager"
    /// from the ship part; it fills the ship and camera fields that BuildCanvas left empty.
    /// </summary>
    static void LinkCanvas()
    {
        var ship = Get<GameObject>("G5PlayerShip");
        var cameras = Get<CameraManager>("CameraManager");
        Get<ModalWindowsControl>("ModalWindowsControl").playerShip = ship;
        var starMap = Get<MissionStarMap>("MissionStarMap");
        starMap.playerShip = ship;
        starMap.camManager = cameras;
        var closeMission = Get<Button>("CloseMissionButton");
        // These run after CloseWindow, which was added first: closing the mission map shows
        // FollowCamera again and hides MonitorsCamera.
        closeMission.onClick.AddListener(() => cameras.cShow("FollowCamera"));
        closeMission.onClick.AddListener(() => cameras.cHide("MonitorsCamera"));
        var market = Get<MarketTradeAccess>("MarketTradeAccess");
        market.PlayerShip = ship;
        market.cameraManager = cameras;
        var equipment = Get<EquipmentMarket>("EquipmentMarket");
        equipment.PlayerShip = ship;
        equipment.cameraManager = cameras;
        // The attitude indicator gets its ship only here; until LinkCanvas runs it has nothing to
        // read.
        Get<ShipAttitudeIndicator>("ShipAttitudeIndicator").Set("playerShip", ship);
    }

    /// <summary>A UI panel with its Image.</summary>
    static GameObject Panel(string name, Transform parent)
    {
        // The Image gives the panel something to draw; without it the panel would be an empty
        // rectangle.
        var go = Kit.UI(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>Kit.Button with its label Text named after the button, as the screen prints it.</summary>
    static Button LabelledButton(string name, Transform parent, string label)
    {
        // GetComponentInChildren looks at the button and then its children and returns the first
        // Text; for example "LogButton" gets the label "LogButtonText". If Kit.Button made no
        // Text, the rename throws NullReferenceException.
        var b = Kit.Button(name, parent, label);
        b.GetComponentInChildren<Text>().name = name + "Text";
        return b;
    }
}
