// Radar, mission star map and hyperspace jump, through the start. The tests
// put the pirate ahead of the ship and the ship at the portal, as shortcuts for flying there.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RadarAndJumpTests
{
    /// <summary>
    /// Places the pirate at z 1500, turned half a turn about y so it faces back the other way. The
    /// shot loop calls it again before every Space, so the pirate is back in the line of fire
    /// however it moved since the last frame.
    /// </summary>
    static void PirateAhead()
    {
        var pirate = GameObject.Find("PirateShipA(Clone)").transform;
        pirate.position = new Vector3(0, 0, 1500);
        pirate.rotation = Quaternion.Euler(0, 180, 0);
    }

    [Fact]
    public void APiratesNameShowsOnTheRadarFollowsItAndGoesWhenItIsDestroyed()
    {
        using var game = new Game();
        // Play returns everything printed while the game scene loaded, so the radar label carrying
        // the pirate's name must already be in that text.
        Assert.Contains("[RadarText(Clone)] PirateShipA(Clone)", game.Play());
        var label = GameObject.Find("RadarText(Clone)");
        game.Run("Return");
        PirateAhead();
        // After Tab the label must lie within one unit of the pirate that PirateAhead just moved,
        // which shows the label follows the ship rather than keeping its old place.
        game.Run("Tab");
        Assert.True(Vector3.Distance(GameObject.Find("PirateShipA(Clone)").transform.position, label.transform.position) < 1);
        // The loop fires at most eight shots and stops as soon as slot 176 reads destroyed, so the
        // assert after it fails only if eight hits were not enough.
        for (int shot = 1; shot <= 8 && Game.Slot(176) != "destroyed"; shot++)
        {
            PirateAhead();
            game.Run("Space");
        }
        Assert.Equal("destroyed", Game.Slot(176));
        Assert.DoesNotContain("PirateShipA(Clone)", game.Run("wait 1", "show"));
        // Unity's overloaded == treats a destroyed object as null, so this passes once the label
        // went with the pirate.
        Assert.True(label == null);
    }

    [Fact]
    public void StarMapShowsTheSectorsStarsAndAClickMakesOneTheJumpTarget()
    {
        using var game = new Game();
        game.Play();
        Assert.Contains("[ModalHeaderText] Mission Star Map: Sector 1", game.Run("click MissionButton"));
        var stars = GameObject.Find("StarFieldPanel").GetComponentsInChildren<Button>().Select(b => b.name);
        // Slots 256 to 511 hold one comma-separated row per star, 256 in all. The map's buttons
        // must be named after the second field of each row, in the same order.
        Assert.Equal(Enumerable.Range(256, 256).Select(n => Game.Slot(n).Split(',')[1]), stars);
        game.Run("click ATUSMABI");
        // Slot 183 holds the current star's number, and that star's row sits at slot 255 plus the
        // number. ATUSMABI's row is at 255 + 99, and its first fourteen fields must be copied into
        // slots 195 to 208.
        var here = Game.Slot(255 + int.Parse(Game.Slot(183))).Split(',').Select(f => f.Trim()).ToArray();
        var there = Game.Slot(255 + 99).Split(',');
        Assert.Equal(there.Take(14), Enumerable.Range(195, 14).Select(Game.Slot));
        Assert.Equal("ATUSMABI", Game.Slot(184));
        // The third and fourth fields are map x and y. Slot 185 must equal the straight-line
        // distance times 0.33, to four places. For example, dx 10 and dy 15 give 18.03 × 0.33 ≈
        // 5.95.
        double dx = int.Parse(there[2]) - int.Parse(here[2]), dy = int.Parse(there[3]) - int.Parse(here[3]);
        Assert.Equal(Math.Sqrt(dx * dx + dy * dy) * 0.33, double.Parse(Game.Slot(185)), 4);
        Assert.Equal("HyperJumpSet", Game.Slot(48));
    }

    [Fact]
    public void LeftShiftHOpensThePortalAndFlyingIntoItJumpsToTheTarget()
    {
        using var game = new Game();
        game.Play();
        var label = GameObject.Find("RadarText(Clone)");
        // The market in slot 211 is read before the jump, so the check after arrival can show that
        // the jump changed it.
        var market = Game.Slot(211);
        // ATUSMABI is 5.6 L.Y. away: 576 x 5.6 / 100 = 32.3 s of jump. Closing the star map brings
        // back the follow camera, which it switched off.
        game.Run("Return", "click MissionButton", "click ATUSMABI", "click CloseMissionButton");
        Assert.Contains("[RadarPortalText] Hyperspace Portal", game.Run("LeftShift+H", "KeypadPlus"));
        // While the portal is open, the pirate's radar label is switched off. It comes back on
        // after arrival.
        Assert.False(label.activeSelf);
        // Putting the ship on the portal's position starts the jump within the next ten seconds of
        // frames.
        GameObject.Find("G5PlayerShip").transform.position = GameObject.Find("RadarPortal(Clone)").transform.position;
        var jump = game.Run("wait 10");
        Assert.Contains("video: HyperJumpFollow", jump);
        Assert.Contains("sound: WarpLoop", jump);
        Assert.Equal("noRadar", Game.Slot(49));
        var planets = UnityEngine.Object.FindObjectOfType<CreatePlanetSystem>().SolarObjects;
        Assert.All(planets, p => Assert.False(p.activeSelf));
        // The jump takes about 32.3 s. At 10 + 21 s it has not ended yet, and WarpEnd must sound
        // in the two seconds that follow.
        Assert.DoesNotContain("WarpEnd", game.Run("wait 21"));
        Assert.Contains("sound: WarpEnd", game.Run("wait 2"));
        Assert.Equal("solaComplete", Game.Slot(50));
        Assert.All(planets, p => Assert.True(p.activeSelf));
        var there = Game.Slot(255 + 99).Split(',');
        // After arrival, slot 182 holds the name plus the row's trimmed x and y, and slot 183
        // holds 99. Slot 179 is slot 182 followed by ",1", matching slot 194.
        Assert.Equal("ATUSMABI," + there[2].Trim() + "," + there[3].Trim(), Game.Slot(182));   // its map x and y
        Assert.Equal("99", Game.Slot(183));
        Assert.Equal("1", Game.Slot(194));
        Assert.Equal(Game.Slot(182) + ",1", Game.Slot(179));
        Assert.NotEqual(market, Game.Slot(211));
        Assert.True(label.activeSelf);
        Assert.Equal("HyperJumpFixed", GameObject.Find("FixedCamera").GetComponent<UnityEngine.Video.VideoPlayer>().clip.name);   // each video on its own camera
        var videos = UnityEngine.Object.FindObjectOfType<VideoManager>();
        // Playing the same clip twice and then stopping it once must leave none of the follow
        // camera's VideoPlayer components playing.
        videos.vPlay("HyperJumpFollow");
        videos.vPlay("HyperJumpFollow");
        videos.vStop("HyperJumpFollow");
        Assert.DoesNotContain(GameObject.Find("FollowCamera").GetComponents<UnityEngine.Video.VideoPlayer>(), v => v.isPlaying);
    }

    [Fact]
    public void AJumpWithTheTankAtTwoEndsAtOnceAndGivesTheCameraBack()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return", "click MissionButton", "click ATUSMABI", "click CloseMissionButton", "LeftShift+H", "KeypadPlus");
        // Slot 186 is set to 2 before the ship reaches the portal. The jump then ends within two
        // seconds, WarpEnd sounds exactly once, and the follow camera is active again.
        Game.Memory.GlobalMemory[186] = "2";
        GameObject.Find("G5PlayerShip").transform.position = GameObject.Find("RadarPortal(Clone)").transform.position;
        var jump = game.Run("wait 2");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(jump, "sound: WarpEnd"));
        Assert.Equal("noPortal", Game.Slot(49));
        Assert.StartsWith("camera: FollowCamera", game.Run("look"));
    }
}
