// Runs the start in the test's process: a new player's home and working folder, the commands, and
// what the start printed for them.
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string previousFolder = Directory.GetCurrentDirectory();
    public readonly string Home;
    public readonly string Work;
    public readonly Host Host;
    public readonly string Start;

    /// <summary>A new player; prepare may put files into the log folder before the game starts.</summary>
    public Game(Action<string> prepare = null)
    {
        var top = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Home = Path.Combine(top, "home");
        Work = Path.Combine(top, "work");
        Directory.CreateDirectory(Home);
        Directory.CreateDirectory(Path.Combine(Work, "assets", "resources"));
        Directory.SetCurrentDirectory(Work);
        Environment.SetEnvironmentVariable("USERPROFILE", Home);
        if (prepare != null)
        {
            Directory.CreateDirectory(LogFolder);
            prepare(LogFolder);
        }
        Host = new Host(output);
        Start = output.ToString();
    }

    /// <summary>The commander log folder under "My Documents".</summary>
    public string LogFolder => Path.Combine(Home, "My Documents", "ZenveLio", "G5 Galactic Highway", "Resources", "LogFile");

    /// <summary>Runs the commands and returns what the start printed for them.</summary>
    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) Host.Run(c);
        return output.GetStringBuilder().ToString(from, output.GetStringBuilder().Length - from);
    }

    /// <summary>Loads the game scene from the menu.</summary>
    public string Play() => Run("P", "wait 6");

    public static gStringMemory Memory => UnityEngine.Object.FindObjectOfType<GameManager>().stringMemory;
    public static string Slot(int n) => Memory.GlobalMemory[n];

    public void Dispose()
    {
        Directory.SetCurrentDirectory(previousFolder);
        try { Directory.Delete(Path.GetDirectoryName(Home), true); } catch (IOException) { }
    }
}
