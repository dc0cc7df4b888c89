// The world of the game scene, through the start.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests share no state. Each builds its own Game, reads slots through Game.Slot and moves the
/// player ship directly to set off what happens at given distances.
/// </summary>
public class WorldTests
{
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Tests write this transform's position directly to place the ship, instead of flying it
    /// there.
    /// </summary>
    static Transform Ship => Find("G5PlayerShip").transform;
    /// <summary>
    /// A system's record is the comma-separated slot at 255 plus its number, so system 1 is slot
    /// 256 and system 256 is slot 511.
    /// </summary>
    static string[] Record(int system) => Game.Slot(255 + system).Split(',');

    [Fact]
    public void LogFillsItsSlotsAndTheSectorIsGeneratedFromIt()
    {
        using var game = new Game();
        game.Play();
        Assert.Equal("Jamerson", Game.Slot(181));
        // The log's copy of the current system (slots 196-207) is the generated record's fields.
        var current = Record(int.Parse(Game.Slot(183)));
        // A record has fifteen fields. Field 0 holds the system's number, as the check of system
        // 256 below shows.
        Assert.Equal(15, current.Length);
        for (int i = 1; i <= 12; i++) Assert.Equal(Game.Slot(195 + i), current[i]);
        // Field 14 holds six single digits, one per planet, which the orbit test uses as material
        // indices.
        Assert.Matches(@"^\d;\d;\d;\d;\d;\d$", current[14]);
        // The sector runs to system 256, whose record carries its own number first.
        Assert.Equal("256", Record(256)[0]);
    }

    [Fact]
    public void ZeroOrMoreInSlot120RebuildsTheSectorOnce()
    {
        using var game = new Game();
        game.Play();
        var first = Game.Slot(256);
        // Writing slot 194 alone starts no rebuild, since that waits on slot 120.
        Game.Memory.iGlobalStringSet("2", 194);
        game.Run("wait 0.1");
        Assert.Equal(first, Game.Slot(256));    // -2 from the start: nothing asked
        Game.Memory.iGlobalStringSet("0", 120);  // trigger 0: the galaxy of slot 194
        game.Run("wait 0.1");
        // After the rebuild, slot 120 returns to -1, so each write to it triggers one rebuild.
        Assert.Equal("-1", Game.Slot(120));
        // The rebuilt first record is still numbered 1, but its contents differ from the start.
        Assert.StartsWith("1,", Game.Slot(256));
        Assert.NotEqual(first, Game.Slot(256));
        Game.Memory.iGlobalStringSet("1", 120);  // trigger 1: the galaxy of slot 192, galaxy 1
        game.Run("wait 0.1");
        // Rebuilding galaxy 1 restores the first record exactly, so the same galaxy gives the same
        // sector.
        Assert.Equal(first, Game.Slot(256));
    }

    [Fact]
    public void TheCurrentSystemIsBuiltAndOrbits()
    {
        using var game = new Game();
        game.Play();
        var record = Record(int.Parse(Game.Slot(183)));
        var system = UnityEngine.Object.FindObjectOfType<CreatePlanetSystem>();
        // Slot 50 reads "solaComplete" once the system is built.
        Assert.Equal("solaComplete", Game.Slot(50));
        Assert.All(system.SolarObjects, o => Assert.True(o.activeSelf));
        // Field 6 of the record indexes the system's skybox array.
        Assert.Equal(system.skybox[int.Parse(record[6])], RenderSettings.skybox);
        var frames = record[14].Split(';');
        var star = Find("Star").transform.position;
        // A planet's scale is the record's field 5, times that planet's factor, times 16. For
        // example, a field 5 of 2 gives the second planet 2 × 2.9 × 16 = 92.8.
        var sizes = new[] { .9f, 2.9f, 4.1f, 5.05f, 5.9f, 6.1f };
        for (int i = 0; i < 6; i++)
        {
            // Solar objects 4 to 9 are the six planets, in the order of the factors.
            var planet = system.SolarObjects[4 + i];
            float size = float.Parse(record[5]) * sizes[i] * 16;
            Assert.Equal(size, planet.transform.localScale.x, 0);
            Assert.Equal(planet.GetComponent<SwapMaterial>().material[int.Parse(frames[i])], planet.GetComponent<Renderer>().sharedMaterial);
            // The orbit radius is twice the second field of slots 250 to 255, one slot per planet,
            // checked to a relative tolerance of 1e-4.
            float orbit = float.Parse(Game.Slot(250 + i).Split(',')[1]) * 2;
            Assert.Equal(orbit, Vector3.Distance(planet.transform.position, star), orbit * 1e-4f);
        }
        // The moon circles the home planet at four times the system's radius, the satellites the
        // station 5000 out, the station the home planet 16000 out.
        var moving = new[] { "Moon", "SpaceStation", "ss1", "ss2", "ss3", "ss4", "ss5", "ss6", "ss7" };
        var before = moving.Select(n => Find(n).transform.position).ToArray();
        game.Run("wait 3");
        // After three seconds, every listed body must have changed position.
        for (int i = 0; i < moving.Length; i++) Assert.NotEqual(before[i], Find(moving[i]).transform.position);
        var home = Find("HomePlanet").transform.position;
        var station = Find("SpaceStation").transform.position;
        // Flat ignores height, so only distances in the x-z plane are compared, each within one
        // unit.
        Assert.Equal(4 * float.Parse(record[5]), Flat(Find("Moon").transform.position - home), 1);
        Assert.Equal(16000, Flat(station - home), 1);
        Assert.Equal(5000, Flat(Find("ss3").transform.position - station), 1);
    }

    /// <summary>
    /// Length of the vector in the x-z plane, dropping y.
    /// </summary>
    static float Flat(Vector3 v) => new Vector2(v.x, v.z).magnitude;

    [Fact]
    public void NearTheStationItSpeaksHoldsStillSendsThePirateAwayAndOpensItsDoor()
    {
        using var game = new Game();
        game.Play();
        var station = Find("SpaceStation");
        var hull = Find("StationHull").GetComponent<Collider>();
        var door = Find("DoorRB");
        var sun = Find("SunLight").GetComponent<Light>();
        // The buffer that then speaks the speech data's text is job 26's: held here, the text stays.
        var buffer = UnityEngine.Object.FindObjectOfType<TTSpeechBuffer>();
        // With the buffer disabled, its speech text stays in speakData long enough to be checked
        // after the wait.
        buffer.enabled = false;
        // Unity's overloaded comparison makes a destroyed object equal to null and false as a
        // bool, which the checks on the pirate rely on.
        var pirate = Find("PirateShipA(Clone)");

        // At 5000 out the station speaks and stops orbiting, the floating origin is switched off,
        // the star is removed and the hull collider comes back on.
        Ship.position = station.transform.position + new Vector3(0, 0, -5000);
        game.Run("wait 1");
        Assert.Matches(@"Report> This is the Orbiting Space Station for the planet ESLASOCE\. Your current vector has voilated our authorised space and you must stop now to negotiate your position\. If you wish to come aboard you must remove your Shield\. Proceed to Landing Bay \d or, You must leave now or we will begin to deploy our weapons\. Have a Nice Stay\. </", buffer.speakData.textInput);
        Assert.False(station.GetComponent<SpaceStationOrbit>().enabled);
        Assert.False(UnityEngine.Object.FindObjectOfType<FloatingOrigin>().enabled);
        Assert.Null(Find("Star"));
        Assert.True(hull.enabled);      // switched off far away, on again near
        Assert.True(pirate);
        // A second later the position must be unchanged, showing the station is held still.
        var held = station.transform.position;
        game.Run("wait 1");
        Assert.Equal(held, station.transform.position);

        // At 300 out the pirate is destroyed, the sunlight goes off and the door's collider is on
        // while DoorClose plays.
        Ship.position = station.transform.position + new Vector3(0, 0, -300);
        game.Run("wait 2");
        Assert.True(pirate == null);
        Assert.False(sun.enabled);
        Assert.True(door.GetComponent<Collider>().enabled);
        Assert.Equal("DoorClose", door.GetComponentInParent<Animation>().playing);

        // This unit vector from the station's centre through the door places the ship just outside
        // the door.
        var outward = (door.transform.position - station.transform.position).normalized;
        // At 50 units outside, the door's collider goes off and DoorOpen plays. At 300 units it
        // closes again and the sunlight returns.
        Ship.position = door.transform.position + outward * 50;
        game.Run("wait 0.1");
        Assert.False(door.GetComponent<Collider>().enabled);
        Assert.Equal("DoorOpen", door.GetComponentInParent<Animation>().playing);
        Ship.position = door.transform.position + outward * 300;
        game.Run("wait 0.1");
        Assert.Equal("DoorClose", door.GetComponentInParent<Animation>().playing);
        Assert.True(sun.enabled);

        // At 12000 out everything reverses: orbit, star and floating origin return and the hull
        // collider is off again.
        Ship.position = station.transform.position + new Vector3(0, 0, -12000);
        game.Run("wait 1");
        Assert.True(station.GetComponent<SpaceStationOrbit>().enabled);
        Assert.NotNull(Find("Star"));
        Assert.True(UnityEngine.Object.FindObjectOfType<FloatingOrigin>().enabled);
        Assert.False(hull.enabled);
    }

    [Fact]
    public void NearTheStationThePirateLeavesAndAMissileFiredBeforeFliesOn()
    {
        using var game = new Game();
        game.Play();
        var pirate = Find("PirateShipA(Clone)").transform;
        pirate.position = new Vector3(0, 0, 8000);   // the missile needs 4 s to reach it
        // This key sequence fires the homing missile that is found by its clone name below.
        game.Run("Return", "R", "Tab", "Space");
        var missile = Find("HommingMissile(Clone)");
        var station = Find("SpaceStation").transform;
        // The ship passes 5000 out and then 300 out, where the pirate is destroyed while the
        // missile is still in flight.
        Ship.position = station.position + new Vector3(0, 0, -5000);
        game.Run("wait 0.1");
        Ship.position = station.position + new Vector3(0, 0, -300);
        game.Run("wait 2");
        Assert.True(pirate == null);
        Assert.True(missile);
    }

    [Fact]
    public void AttitudeIndicatorFollowsTheShipsHeight()
    {
        using var game = new Game();
        game.Play();
        var level = Find("LevelIndicator(Clone)").transform;
        // The indicator's y takes the opposite sign to the ship's height, reaching ±155.5 at 69000
        // either way, while x stays at -335.
        foreach (var (height, top) in new[] { (690f, -9f), (69000f, -155.5f), (-69000f, 155.5f) })
        {
            Ship.position = new Vector3(0, height, 0);
            game.Run("wait 0.1");
            Assert.Equal(new Vector3(-335, top, 0), level.localPosition);
        }
    }

    [Fact]
    public void LaserReticleFollowsItsTargetThroughTheShownCamera()
    {
        using var game = new Game();
        game.Play();
        // After four V presses FixedCamera is the only camera, which Single requires.
        game.Run("V", "V", "V", "V", "LeftArrow 20");
        var shown = Camera.allCameras.Single();
        Assert.Equal("FixedCamera", shown.name);
        // Viewport coordinates run from 0 to 1, so subtracting 0.5 and scaling by the screen size
        // gives the offset from the canvas centre. For example, x = 0.75 on a 1024-wide screen
        // gives 256. The y offset also adds a fixed 187.33.
        var aim = shown.WorldToViewportPoint(Find("RedLaserRectal").transform.position);
        var reticle = Find("RedRectal").transform.localPosition;
        Assert.Equal((aim.x - 0.5f) * Screen.width, reticle.x, 2);   // across the screen-wide canvas
        Assert.Equal((aim.y - 0.5f) * Screen.height + 187.33f, reticle.y, 2);
    }

    [Fact]
    public void CanvasSwitchesRenderModeAndTheStarMapPutsItBackToOverlay()
    {
        using var game = new Game();
        game.Play();
        game.Run("wait 2");
        var mode = UnityEngine.Object.FindObjectOfType<CanvasModeControl>();
        // States 1 and 2 set ScreenSpaceCamera and WorldSpace. State 7 leaves the mode as it was.
        mode.ChangeState(1);
        Assert.Equal(RenderMode.ScreenSpaceCamera, mode.m_Canvas.renderMode);
        mode.ChangeState(2);
        Assert.Equal(RenderMode.WorldSpace, mode.m_Canvas.renderMode);
        mode.ChangeState(7);
        Assert.Equal(RenderMode.WorldSpace, mode.m_Canvas.renderMode);
        // Opening the mission window returns the canvas to ScreenSpaceOverlay.
        game.Run("click MissionButton");
        Assert.Equal(RenderMode.ScreenSpaceOverlay, mode.m_Canvas.renderMode);
    }

    [Fact]
    public void FloatingOriginShiftsTheWorldBackButNotInHeight()
    {
        using var game = new Game();
        game.Play();
        var star = Find("Star").transform;
        // A second after being placed 3000 back and 500 up, the ship is within 1000 of the origin
        // in x-z, and its height is still 500.
        Ship.position = new Vector3(0, 500, -3000);
        game.Run("wait 1");
        Assert.InRange(Flat(Ship.position), 0, 1000);
        Assert.Equal(500, Ship.position.y, 1);
        // After the shift the star lies 77000 behind the ship along z, to within one unit.
        Assert.Equal(-77000, star.position.z - Ship.position.z, 1);
    }

    [Fact]
    public void StationGravityPullsTheStoppedShipTowardIt()
    {
        using var game = new Game();
        game.Play();
        // After Return the ship is stopped, so only the station's pull should move it.
        game.Run("Return");
        var station = Find("SpaceStation").transform;
        Ship.position = station.position + new Vector3(300, 0, 0);
        game.Run("wait 1");
        // This is the gap after one second. After another second it must be at least one unit
        // smaller yet still positive, so the ship has moved closer without reaching or passing the
        // station.
        float gap = Ship.position.x - station.position.x;
        game.Run("wait 1");
        Assert.InRange(Ship.position.x - station.position.x, 0, gap - 1);
    }
}
