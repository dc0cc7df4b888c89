// The start menu, through the start.
using System.IO;
using UnityEngine;
using Xunit;

public class StartMenuTests
{
    [Fact]
    public void MenuShowsItsButtonsAndPlaysVortex()
    {
        using var game = new Game();
        // Start holds only what the host printed while it was being built, that is, the menu's
        // first output before any command ran.
        Assert.Contains("scene: 0", game.Start);
        Assert.Contains("sound: Vortex", game.Start);
        foreach (var label in new[] { "Play", "Help", "Options", "Quit" })
            Assert.Contains("] " + label + "\n", game.Start.Replace("\r", ""));
    }

    [Fact]
    public void FirstRunWritesTheDefaultLog()
    {
        using var game = new Game();
        // No prepare step ran, so this log was written by the start itself, under the default
        // commander's name, on the first run.
        var log = File.ReadAllText(Path.Combine(game.LogFolder, "JamersonLog file.log"));
        Assert.StartsWith("<G5 Galactic Highway Log File Version: 1>", log);
        Assert.Contains("181:Jamerson", log);
        Assert.DoesNotContain("Debug Error", game.Start);
    }

    [Fact]
    public void HelpShowsTheHelpAndReturnBringsTheMenuBack()
    {
        using var game = new Game();
        var help = game.Run("H");
        Assert.Contains("Navigation:", help);
        Assert.Contains("Exit Help", help);
        Assert.Contains("] Play", game.Run("Return"));
        Assert.DoesNotContain("Navigation:", game.Run("show"));
    }

    [Fact]
    public void OptionsShowTheCreditsAndAButtonPerLogFile()
    {
        // prepare runs before the Host is built, so this empty extra log is already in the folder
        // when the options list is filled.
        using var game = new Game(folder => File.WriteAllText(Path.Combine(folder, "Kestrel-Log file.log"), ""));
        Assert.Contains("Credits:", game.Run("O"));
        var shown = game.Run("show");
        Assert.Contains("JamersonLog file.log", shown);
        Assert.Contains("Kestrel-Log file.log", shown);
    }

    [Fact]
    public void SkyboxDropdownChangesTheSkybox()
    {
        using var game = new Game();
        // Entry 2 of the skybox dropdown must switch the render settings to the material named
        // Skybox Green.
        game.Run("O", "pick SkyboxDropdown 2");
        Assert.Equal("Skybox Green", RenderSettings.skybox.name);
    }

    [Fact]
    public void ClickingALogPicksTheCommanderWhoseLogTheGameLoads()
    {
        using var first = new Game();
        // The first game only serves to produce the default log. Its commander line is rewritten,
        // and its folders are deleted before the second game builds new ones.
        var log = File.ReadAllText(Path.Combine(first.LogFolder, "JamersonLog file.log")).Replace("181:Jamerson", "181:Ann Kestrel-Smith");
        first.Dispose();
        using var game = new Game(folder => File.WriteAllText(Path.Combine(folder, "Ann Kestrel-Smith-Log file.log"), log));
        game.Run("O", "click Ann Kestrel-Smith-Log file.log");
        // Clicking a log stores that commander in the pName preference, which the game scene then
        // reads into slot 181.
        Assert.Equal("Ann Kestrel-Smith", PlayerPrefs.GetString("pName"));
        game.Play();
        Assert.Equal("Ann Kestrel-Smith", Game.Slot(181));
    }

    [Fact]
    public void DefaultLogIsLoadedWhenThePickedOneHasNone()
    {
        using var game = new Game();
        game.Run("O", "click JamersonLog file.log");
        game.Play();
        Assert.Equal("Jamerson", Game.Slot(181));
        Assert.Equal("1", Game.Slot(192));
        // Every star slot from 256 to 511 must start with its own number n, taken from slot 255 +
        // n.
        for (int n = 1; n <= 256; n++)
            Assert.StartsWith(n + ",", Game.Slot(255 + n));
    }

    [Fact]
    public void PlayFadesVortexOutAndThenLoadsTheGame()
    {
        using var game = new Game();
        var vortex = Object.FindObjectOfType<SoundManager>().sounds[0].source;
        // After two seconds of P the scene has not changed yet, and the first sound's volume must
        // sit between 2 and 3 while it fades. Scene 1 appears only after three more seconds.
        Assert.DoesNotContain("scene: 1", game.Run("P", "wait 2"));
        Assert.InRange(vortex.volume, 2f, 3f);
        Assert.Contains("scene: 1", game.Run("wait 3"));
    }
}
