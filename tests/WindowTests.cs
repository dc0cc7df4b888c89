// The cockpit's windows, through the start. Save in the markets is read by
// MouseManager over a screen area, so the tests click there with the mouse.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own Game in a using block, so it is disposed when the test ends, calls
/// Play, then drives the scene with Run commands and reads the results through Game.Slot.
/// </summary>
public class WindowTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so this throws rather than
    /// returning empty text when the named object is not shown.
    /// </summary>
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// The cast assumes a UI object with a RectTransform. The y of anchoredPosition is what the
    /// monitor test compares against each panel's in and out heights.
    /// </summary>
    static float PanelY(string name) => ((RectTransform)GameObject.Find(name).transform).anchoredPosition.y;

    [Fact]
    public void PlanetsButtonShowsTheTargetSystemAndItsNeighboursInLightYears()
    {
        using var game = new Game();
        game.Play();
        // The target is chosen in the mission window first, and the planets window then lists that
        // system's neighbours under its name.
        game.Run("click MissionButton", "click ATUSMABI", "click CloseMissionButton");
        var shown = game.Run("click PlanetsButton");
        Assert.Contains("[PlanetsHeaderText] ATUSMABI", shown);
        Assert.Contains("Map Coords:", shown);
        // ORTIARQU (41, 172) from ATUSMABI (39, 200): 28.07 x 0.33
        Assert.Contains("ORTIARQU        9.26", shown);
        // Every neighbour line carries "L.Y.", so splitting on it gives one piece more than there
        // are neighbours. That count must equal the semicolon-separated entries of slot 199.
        Assert.Equal(Game.Slot(199).Split(';').Length, shown.Split("L.Y.").Length - 1);
        game.Run("click ClosePlanetsButton");
        // After closing, the window's object can no longer be found.
        Assert.Null(GameObject.Find("getClosePlanets"));
    }

    [Fact]
    public void MarketBuysAndSellsWithTheArrowKeysAndSaveRecordsTheHold()
    {
        using var game = new Game();
        game.Play();
        var shown = game.Run("click MarketButton");
        Assert.Contains("[ModalHeaderText] ESLASOCE 7.51.188 -- COMMANDER Jamerson", shown);
        var lines = Shown("ModalTextArea").Split('\n');
        Assert.Equal(Enumerable.Range(211, 16).Select(n => Game.Slot(n).Split(',')[0]), lines.Skip(1).Take(16).Select(l => l.Substring(1, 13).Trim()));
        Assert.Contains("[myTextGO] Food", shown);
        // DownArrow moves from Food to the next good. Two RightArrow presses take two units and
        // LeftArrow returns one, leaving a single unit held.
        shown = game.Run("DownArrow", "RightArrow", "RightArrow", "LeftArrow");
        Assert.Contains("[myTextGO] Textiles", shown);
        Assert.Equal("images/market/Textiles", GameObject.Find("MarketImage").GetComponent<RawImage>().texture.name);
        int price = int.Parse(Game.Slot(212).Split(',')[1]);
        // Starting from 10000 credits, the balance in slot 190 and the shown line both fall by one
        // unit's price. For example, a price of 60 leaves 9940.
        Assert.Equal((10000 - price).ToString(), Game.Slot(190));
        Assert.Contains("Credit Balance: " + (10000 - price), shown);
        game.Run("mouse 160 15 click", "wait 0.1");   // the header is drawn again in the next frame
        Assert.Equal("ESLASOCE 7.51.188 -- COMMANDER Jamerson", Shown("ModalHeaderText"));
        // After Save, slot 212 keeps its name and price first and ends with one unit held and the
        // price paid for it.
        Assert.StartsWith("Textiles," + price + ",", Game.Slot(212));
        Assert.EndsWith(",1," + price, Game.Slot(212));
    }

    [Fact]
    public void SavedFuelGoesIntoTheTankWhileItHasRoom()
    {
        using var game = new Game();
        game.Play();
        Game.Memory.GlobalMemory[246] = "10";   // the tank holds 10 000; it has 5171
        // Two DownArrow presses select the good of slot 213, and one RightArrow takes a unit
        // before Save is clicked.
        game.Run("click MarketButton", "DownArrow", "DownArrow", "RightArrow", "mouse 160 15 click");
        // One unit adds 1000 to the fuel in slot 186, from 5171 to 6171, which stays within the
        // tank.
        Assert.Equal("6171", Game.Slot(186));
        Assert.Equal("0", Game.Slot(213).Split(',')[3]);   // and it leaves the hold
    }

    [Fact]
    public void MarketIsPricedAtTheStartIntoTheSlotsAndTheTradeFileTheLogWindowLists()
    {
        using var game = new Game();
        game.Play();
        // Each good's slot holds name, price, stock, units held and price paid. The Save tests
        // show the meaning of the last two.
        Assert.Equal("Food,90,10,0,0", Game.Slot(211));   // the log had "Food, 102, 57, 0, 0"
        Assert.Equal("Slaves,180,0,0,0", Game.Slot(214));   // 226 + 10 is 236, a negative byte: none in stock
        // The trade table sits in the log folder under a name built from the commander's name,
        // with a space before ".txt". Every good's slot must appear in it as a full line.
        var table = File.ReadAllText(Path.Combine(game.LogFolder, "Market Trade-Jamerson .txt"));
        Assert.StartsWith("Galaxy Trade Net", table);
        foreach (var n in Enumerable.Range(211, 16))
            Assert.Contains(Game.Slot(n) + "\n", table);
        // The log window then lists that file among its buttons, after a tab.
        Assert.Contains("[LogFileButtonText] \tMarket Trade-Jamerson .txt", game.Run("click LogButton"));
    }

    [Fact]
    public void MarketIsPricedIntoEachSlotWhenTheLogFolderIsGone()
    {
        using var game = new Game();
        game.Play();
        // With the folder deleted, the pricing has nowhere to write its table, yet it must still
        // fill the slots.
        Directory.Delete(game.LogFolder, true);
        // A second pricing pass gives new figures, so the slots differ from the values set at the
        // start.
        Object.FindObjectOfType<MarketTradeAccess>().MarketEconomy.Market();   // as the end of a jump does
        Assert.Equal("Food,96,11,0,0", Game.Slot(211));   // it was "Food,90,10,0,0"
        Assert.Equal("Alien Items,276,0,0,0", Game.Slot(226));   // it was "Alien Items,258,0,0,0"
    }

    [Fact]
    public void EquipmentListsFifteenItemsAndSaveRecordsTheOneBought()
    {
        using var game = new Game();
        game.Play();
        game.Run("click EquipmentButton");
        var lines = Shown("ModalTextArea").Split('\n');
        Assert.StartsWith(" Current Planet Tech Level", lines[16]);
        Assert.StartsWith(" Military Lasers ", lines[15]);
        // RightArrow takes one of the first listed item, the Escape Capsule, and the click saves
        // the purchase.
        game.Run("RightArrow", "mouse 160 15 click");
        // The record ends with the count bought, and the credits fall by its price: 10000 minus
        // 1292 gives 8708.
        Assert.Equal("Escape Capsule, Safe Engineering,1292,6,1", Game.Slot(229));
        Assert.Equal("8708", Game.Slot(190));
        // The same record is written to EquipmentData.txt in the working copy's assets, with its
        // fields joined by "--" instead of commas.
        Assert.Contains("Escape Capsule-- Safe Engineering--1292--6--1", File.ReadAllText(Path.Combine(game.Work, "assets", "resources", "EquipmentData.txt")));
    }

    [Fact]
    public void EquipmentOpensWithAnEmptyProductSlot()
    {
        using var game = new Game();
        game.Play();
        Game.Memory.GlobalMemory[242] = "";
        game.Run("click EquipmentButton");
        Assert.StartsWith(" Military Lasers ", Shown("ModalTextArea").Split('\n')[15]);
    }

    [Fact]
    public void EquipmentDearerThanTheCreditsIsNotSold()
    {
        using var game = new Game();
        game.Play();
        Game.Memory.GlobalMemory[190] = "1000";   // the Escape Capsule costs 1292
        game.Run("click EquipmentButton", "RightArrow", "mouse 160 15 click");
        // When the price exceeds the balance, neither the credits nor the count at the end of slot
        // 229 change.
        Assert.Equal("1000", Game.Slot(190));
        Assert.EndsWith(",0", Game.Slot(229));
    }

    [Fact]
    public void EquipmentAboveThePlanetsTechLevelIsNotSold()
    {
        using var game = new Game();
        game.Play();
        // UpArrow from the first line selects Military Lasers, the last item, whose record is slot
        // 243.
        game.Run("click EquipmentButton", "UpArrow", "RightArrow", "mouse 160 15 click");
        Assert.Equal("9", Game.Slot(205));   // Military Lasers need tech 10
        // The planet's level of 9 is below the item's need, so nothing is charged and the count
        // stays 0.
        Assert.Equal("10000", Game.Slot(190));
        Assert.EndsWith(",0", Game.Slot(243));
    }

    [Fact]
    public void LogWindowShowsTheCommanderItsFilesAndSavesTheLogUnderTheNameTyped()
    {
        // The constructor's callback receives the folder before play. Here it places a notes file
        // there that the log window lists.
        using var game = new Game(folder => File.WriteAllText(Path.Combine(folder, "Notes.txt"), "first<br>second"));
        game.Play();
        var shown = game.Run("click LogButton");
        Assert.Contains("[ModalHeaderText] Commander Log Files", shown);
        Assert.Contains("Planet Name: ESLASOCE,51,188", shown);
        Assert.Contains("Credit Balance: 10000", shown);
        Assert.Contains("[LogFileButtonText] \tJamersonLog file.log", shown);
        Assert.Contains("[NameInputText] Jamerson", shown);
        // The <br> in the file is shown as a newline followed by four spaces. Carriage returns are
        // stripped so the check holds for either line ending.
        Assert.Contains("[LogFileText] first\n    second", game.Run("click Notes.txt").Replace("\r", ""));
        // The toggle turns auto save to Y, and the value is stored in slot 191.
        Assert.Contains("Auto Save Log Y/N: Y", game.Run("click AutoSaveToggle"));
        Assert.Equal("Y", Game.Slot(191));
        // The typed name becomes the file name prefix before "-Log file.log", and the saved log
        // records slot 181 as "181:Kestrel".
        game.Run("type NameInput Kestrel", "click SaveLogButton");
        Assert.Contains("181:Kestrel", File.ReadAllText(Path.Combine(game.LogFolder, "Kestrel-Log file.log")));
    }

    [Fact]
    public void LogWindowShowsTheCommanderWhenTheLogFolderIsGone()
    {
        using var game = new Game();
        game.Play();
        Directory.Delete(game.LogFolder, true);
        // The commander's planet must still show when the folder the window lists is gone.
        Assert.Contains("Planet Name: ESLASOCE,51,188", game.Run("click LogButton"));
    }

    [Fact]
    public void MonitorButtonsSlideTheirPanelsAndEachEngineChangeResetsThem()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        // Each tuple names a button, its panel and the panel's in and out heights. The first click
        // slides the panel out to the lower value and the second slides it back in.
        foreach (var (button, panel, inY, outY) in new[] { ("MonitorRHButton", "MonitorsPanelRH", 193f, -140f),
            ("MonitorLHButton", "MonitorsPanelLH", 193f, -140f), ("MonitorButton", "MonitorsPanel", 202.3f, -145.3f) })
        {
            game.Run("click " + button);
            Assert.Equal(outY, PanelY(panel));
            game.Run("click " + button);
            Assert.Equal(inY, PanelY(panel));
        }
        // If a panel is slid out when Return is pressed after a one-second wait, that panel is no
        // longer found.
        game.Run("click MonitorRHButton", "wait 1", "Return");
        Assert.Null(GameObject.Find("MonitorsPanelRH"));
        // After another Return the panel is back, and one click slides it out to -140 again, so
        // the earlier state was not kept.
        game.Run("wait 1", "Return", "click MonitorRHButton");
        Assert.Equal(-140f, PanelY("MonitorsPanelRH"));
    }

    [Fact]
    public void ModalWindowsOpenOverTheMonitorsAndCloseBringsThemBack()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        // Each name gives both its open button and, prefixed with "Close", its close button.
        foreach (var name in new[] { "Log", "Mission", "Equipment", "Market" })
        {
            game.Run("click " + name + "Button");
            Assert.NotNull(GameObject.Find("ModalWindow"));
            // While a modal window is open the centre monitors panel is hidden. Closing must bring
            // back all three panels, not only the centre one.
            Assert.Null(GameObject.Find("MonitorsPanel"));
            game.Run("click Close" + name + "Button");
            Assert.Null(GameObject.Find("ModalWindow"));
            Assert.NotNull(GameObject.Find("MonitorsPanel"));
            Assert.NotNull(GameObject.Find("MonitorsPanelLH"));
            Assert.NotNull(GameObject.Find("MonitorsPanelRH"));
        }
    }
}
