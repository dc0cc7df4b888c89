// Flight, cameras, shield, speech and the way back to the menu, through
// the start.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void EnterStartsTheEnginesAndTheArrowsAndWFlyTheShip()
    {
        using var game = new Game();
        game.Play();
        var ship = GameObject.Find("G5PlayerShip").transform;
        game.Run("LeftArrow 30");
        Assert.Equal(Quaternion.identity, ship.rotation);   // engines off: the keys do nothing
        var on = game.Run("Return");
        Assert.Contains("sound: machine_1", on);
        Assert.Contains("sound: EngineLoop", on);
        Assert.Equal("ON", Game.Slot(130));

        Input.Hold(new[] { KeyCode.LeftArrow });
        var turning = game.Run("wait 0.5", "look");
        Input.Hold(new KeyCode[0]);
        Assert.Contains("sound: RetroRockets", turning);
        Assert.Contains("  RetroRocketSTL ", turning);
        Assert.Contains("  RetroRocketSBL ", turning);
        Assert.DoesNotContain("  RetroRocketSTL ", game.Run("wait 0.1", "look"));
        Assert.True(ship.forward.x < -0.3f);   // turned to the left

        var from = ship.position;
        game.Run("W 60");
        Assert.True(Vector3.Dot(ship.position - from, ship.forward) > 5f);
        from = ship.position;
        game.Run("KeypadPlus", "wait 2");
        Assert.True(Vector3.Dot(ship.position - from, ship.forward) > 4f);

        game.Run("wait 8");
        Assert.True(float.Parse(Game.Slot(8), System.Globalization.CultureInfo.InvariantCulture) > 0f);   // hull temperature
        game.Run("Return");
        Assert.Equal("OFF", Game.Slot(130));
    }

    [Fact]
    public void VCyclesTheFiveViewsAndTheFifthIsTheFixedCamera()
    {
        using var game = new Game();
        game.Play();
        var follow = GameObject.Find("FollowCamera").transform;
        Assert.StartsWith("camera: FollowCamera", game.Run("V", "wait 1", "look"));
        Assert.True(follow.position.z > 50f);   // the second view looks back from ahead of the ship
        Assert.StartsWith("camera: FollowCamera", game.Run("V", "V", "look"));
        Assert.StartsWith("camera: FixedCamera", game.Run("V", "look"));
        Assert.StartsWith("camera: FollowCamera", game.Run("V", "look"));
    }

    [Fact]
    public void ShieldTurnsOnAndOffAndHoldsOffThePiratesHits()
    {
        using var game = new Game();
        game.Play();
        Assert.DoesNotContain("  Shield ", game.Run("look"));   // off, as slot 7 is
        game.Run("S", "wait 0.5");   // S and Enter wait 0.6 s after each other
        Assert.Equal("Shield On", Game.Slot(7));
        Assert.Contains("  Shield ", game.Run("look"));
        game.Run("Return");
        Assert.DoesNotContain("PlasmaExplosion", CombatTests.UnderFire(game, 6));
        Assert.Equal("Shield On", Game.Slot(7));
        game.Run("wait 0.5", "S");
        Assert.Equal("Shield Off", Game.Slot(7));
        Assert.DoesNotContain("  Shield ", game.Run("look"));
    }

    /// <summary>Runs frames for the seconds given, or until count sentences came, and returns each
    /// sentence that the buffer handed on (TTSpeechV1 speaks textOutput when it changes).</summary>
    static List<string> Spoken(Game game, TTSpeechData speech, float seconds, int count = int.MaxValue)
    {
        var spoken = new List<string>();
        for (int frame = 0; frame < seconds * 60 && spoken.Count < count; frame++)
        {
            var before = speech.textOutput;
            game.Run("wait 0.01");   // one frame
            if (speech.textOutput != before) spoken.Add(speech.textOutput ?? "(null)");
        }
        game.Run("wait 0.01");   // TTSpeechV1 speaks it in the next frame
        return spoken;
    }

    [Fact]
    public void SentencesHandedToTheSpeechDataAreSpokenOnceInTurnIntoSpeechWav()
    {
        using var game = new Game();
        game.Play();
        var wav = Path.Combine(game.Work, "speech.wav");
        var speech = UnityEngine.Object.FindObjectOfType<TTSpeechBuffer>().speakData;
        game.Run("Return");   // early in the game, while the buffer's first four seconds run
        Assert.Equal(new[] { "Engine on." }, Spoken(game, speech, 5, 1));
        // espeak runs on its own: no frames run while the file is awaited, so nothing else is spoken.
        var clock = Stopwatch.StartNew();
        byte[] bytes = new byte[0];
        while (clock.Elapsed.TotalSeconds < 20)
        {
            try { bytes = File.Exists(wav) ? File.ReadAllBytes(wav) : new byte[0]; } catch (IOException) { }
            if (bytes.Length > 44 && BitConverter.ToInt32(bytes, 4) == bytes.Length - 8) break;   // the header is written last
            System.Threading.Thread.Sleep(100);
        }
        Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
        Assert.Equal(bytes.Length - 8, BitConverter.ToInt32(bytes, 4));
        Assert.True(bytes.Length > 20000, "speech.wav holds " + bytes.Length + " bytes");

        game.Run("Return", "wait 3");   // engines off
        speech.textInput = "Docking computers on.";
        var spoken = Spoken(game, speech, 0.1f);
        speech.textInput = "Docking computers on.";   // the same again is binned
        spoken.AddRange(Spoken(game, speech, 0.1f));
        Assert.Equal("t2s", speech.textInput);   // and the input is free for the next
        speech.textInput = "Docking computers off.";
        spoken.AddRange(Spoken(game, speech, 5));
        int on = spoken.IndexOf("Docking computers on.");
        Assert.True(on >= 0 && spoken.LastIndexOf("Docking computers on.") == on, string.Join(" | ", spoken));
        Assert.True(spoken.IndexOf("Docking computers off.") > on, string.Join(" | ", spoken));
        Assert.DoesNotContain("(null)", spoken);
        Assert.DoesNotContain("", spoken);
    }

    [Fact]
    public void AFemaleVoiceWithTheWhisperToneSpeaks()
    {
        using var game = new Game();
        game.Play();
        var wav = Path.Combine(game.Work, "speech.wav");
        var speech = UnityEngine.Object.FindObjectOfType<TTSpeechBuffer>().speakData;
        speech.Gender = TTSpeechData.gender.Female;
        speech.Tone = TTSpeechData.tone.Wisper;
        speech.wait = true;   // the frame waits for espeak, so speech.wav is there after it
        File.Delete(wav);
        speech.textInput = "Docking computers on.";
        Assert.Equal(new[] { "Docking computers on." }, Spoken(game, speech, 5, 1));
        Assert.True(File.Exists(wav));
    }

    [Fact]
    public void F1KeepsTheCommandersNameAndLoadsTheMenu()
    {
        using var game = new Game();
        game.Play();
        PlayerPrefs.SetString("pName", "");
        var back = game.Run("F1");
        Assert.Contains("scene: 0", back);
        Assert.Contains("] Play", back);
        Assert.Equal("Jamerson", PlayerPrefs.GetString("pName"));
        game.Play();   // the camera manager kept from the first game takes over the new cameras
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CameraManager>());
        Assert.StartsWith("camera: FixedCamera", game.Run("V", "V", "V", "V", "look"));
    }
}
