// The start as a program (README's way): its own process, commands on standard input.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    /// <summary>Starts the built start from the project's root for a new player; input is typed,
    /// standard input stays open unless closeInput; returns what it printed once it ended.</summary>
    static string Start(string input, bool closeInput)
    {
        var home = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(home);
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
        {
            WorkingDirectory = Host.Root,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        info.Environment["USERPROFILE"] = home;
        try
        {
            using var start = Process.Start(info);
            var output = start.StandardOutput.ReadToEndAsync();
            start.StandardInput.Write(input);
            start.StandardInput.Flush();
            if (closeInput) start.StandardInput.Close();
            bool ended = start.WaitForExit(60000);
            if (!ended) start.Kill();
            Assert.True(ended, "the start did not end");
            return output.Result.Replace("\r", "");
        }
        finally { Directory.Delete(home, true); }
    }

    [Fact]
    public void NewUserSeesHelpMenuAndTheGameThenQuitEndsIt()
    {
        var output = Start("H\nReturn\nP\nwait 6\nquit\n", false);
        int help = output.IndexOf("Navigation:");
        int menu = output.IndexOf("] Play", help);
        int game = output.IndexOf("scene: 1", menu);
        Assert.True(help > 0 && menu > help && game > menu, output);
        Assert.Contains("[LogButtonText] Log", output.Substring(game));
        Assert.Contains("[MarketButtonText] Market", output.Substring(game));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheGamesOwnQuitEndsIt()
    {
        Assert.Contains("scene: 0", Start("Q\n", false));
    }
}
