// Pirates, target lock and weapons, through the start. The tests put the pirate
// ahead of the ship, facing it, as a shortcut for its approach.
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Puts the pirate distance along +z and turns it 180 degrees about y, so its forward points
    /// back along -z. The pirate is looked up by its clone name on each call, so it must still be
    /// in the scene.
    /// </summary>
    static void Ahead(float distance)
    {
        var pirate = GameObject.Find("PirateShipA(Clone)").transform;
        pirate.position = new Vector3(0, 0, distance);
        pirate.rotation = Quaternion.Euler(0, 180, 0);
    }

    /// <summary>Runs the game for the seconds given with the pirate 3000 ahead; what it printed.</summary>
    public static string UnderFire(Game game, int seconds)
    {
        var said = "";
        // The loop stops early once slot 130 reads END. The pirate is put back at 3000 before each
        // second, so its own movement never changes the range.
        for (int s = 0; s < seconds && Game.Slot(130) != "END"; s++)
        {
            Ahead(3000);
            said += game.Run("wait 1");
        }
        return said;
    }

    [Fact]
    public void PirateHoldsFireWhileTheEnginesAreOffAndFiresOnceTheyAreOn()
    {
        using var game = new Game();
        game.Play();
        var off = UnderFire(game, 4);   // its laser would fire every 2 s
        Assert.DoesNotContain("PlasmaExplosion", off);
        Assert.Equal("OFF", Game.Slot(130));
        // Return turns the engines on, and after it the same four seconds under fire bring the
        // first damage report.
        game.Run("Return");
        Assert.Contains("[MonitorLHDialogue] Ship damage 1", UnderFire(game, 4));
    }

    [Fact]
    public void PastMaxDamageTheShipIsWreckedAndItsEnginesAreDead()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        // Thirty seconds is only an upper bound, because UnderFire stops as soon as slot 130 reads
        // END.
        var said = UnderFire(game, 30);
        Assert.Contains("Ship damage 5", said);
        Assert.Contains("sound: Bomb25", said);
        Assert.Equal("END", Game.Slot(130));
        // Once the ship is wrecked, Return does not bring the engines back: slot 130 stays END,
        // and look lists a Wreck and no Hull.
        var after = game.Run("wait 2", "Return", "look");
        Assert.Contains("sound: FlameEffect", after);
        Assert.Contains("  Wreck ", after);
        Assert.DoesNotContain("  Hull ", after);
        Assert.Equal("END", Game.Slot(130));
    }

    [Fact]
    public void TabLocksOnAVisiblePirate()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        Ahead(3000);
        Assert.Contains("[HeaderText] Target system locked on.", game.Run("Tab"));
        Assert.Equal(GameObject.Find("PirateShipA(Clone)").transform, GameObject.Find("G5PlayerShip").GetComponent<TargetLockOnSystem>().enemyTran);
    }

    [Fact]
    public void TabDoesNotLockOnAPirateAheadButBeyondTheRightEdge()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        // z 1000 keeps the pirate in front of the ship, but x 3000 puts it three times as far to
        // the right as it is ahead, beyond the view that Tab needs.
        GameObject.Find("PirateShipA(Clone)").transform.position = new Vector3(3000, 0, 1000);
        game.Run("Tab");
        Assert.Null(GameObject.Find("G5PlayerShip").GetComponent<TargetLockOnSystem>().enemyTran);
    }

    [Fact]
    public void FourLaserHitsDestroyTheLockedPirate()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        Ahead(1500);
        game.Run("Tab");
        string said = "";
        // Each of the first three hits plays the explosion sound while slot 176 stays empty, so
        // the pirate survives them. Ahead runs before each shot to hold the pirate at 1500.
        for (int shot = 1; shot <= 3; shot++)
        {
            Ahead(1500);
            said += game.Run("Space");
        }
        Assert.Contains("sound: Bomb25", said);
        Assert.Equal("", Game.Slot(176));
        // Up to five more shots follow, stopping as soon as slot 176 reads destroyed, so the test
        // does not depend on which shot lands the fourth hit.
        for (int shot = 4; shot <= 8 && Game.Slot(176) == ""; shot++)
        {
            Ahead(1500);
            game.Run("Space");
        }
        Assert.Equal("destroyed", Game.Slot(176));
        game.Run("wait 1");
        Assert.Null(GameObject.Find("PirateShipA(Clone)"));
    }

    [Fact]
    public void AHitOfOneLaserIsRangedByItsOwnContactPoint()
    {
        using var game = new Game();
        game.Play();
        game.Run("Return");
        var pirate = GameObject.Find("PirateShipA(Clone)").transform;   // radius 5; the lasers cast ahead from x -3 and 3
        // At x 3 the right beam passes 4 from the centre, so it meets the radius-5 sphere sqrt(25
        // - 16) = 3 short of z 5004, at 5001. The left beam at x -3 passes 10 away and misses.
        pirate.position = new Vector3(7, 0, 5004);   // only the right beam hits, 5001 from the ship: out of range, and its contact point stays there
        Assert.DoesNotContain("sound: Bomb25", game.Run("Space"));
        // This is the mirror case: the left beam passes 4 from the centre and meets the sphere at
        // z 1497, and the right beam misses.
        pirate.position = new Vector3(-7, 0, 1500);   // only the left beam hits, well in range
        Assert.Contains("sound: Bomb25", game.Run("Space"));
    }

    [Fact]
    public void RCyclesTheWeaponsAndAMissileFliesAtTheLockedPirateAndExplodes()
    {
        using var game = new Game();
        game.Play();
        Assert.Equal("Laser Cannon", Game.Slot(178));
        // R steps through Laser Cannon, Portside Missile, Starboard Missile and back to Laser
        // Cannon, and slot 178 holds the current name.
        game.Run("Return", "R");
        Assert.Equal("Portside Missile", Game.Slot(178));
        Ahead(3000);
        game.Run("Tab");
        Ahead(3000);
        game.Run("Space");
        var missile = GameObject.Find("HommingMissile(Clone)").transform;
        var pirate = GameObject.Find("PirateShipA(Clone)").transform;
        float before = Vector3.Distance(missile.position, pirate.position);
        var said = game.Run("wait 0.5");
        Assert.True(Vector3.Distance(missile.position, pirate.position) < before);
        said += game.Run("wait 1");
        Assert.Contains("sound: Bomb25", said);
        Assert.Equal("PirateShipA", Game.Slot(176));
        Assert.Null(GameObject.Find("HommingMissile(Clone)"));   // spent on its hit
        game.Run("wait 5", "R");
        Assert.Equal("Starboard Missile", Game.Slot(178));
        game.Run("wait 0.5", "R");   // R waits a second after each change
        Assert.Equal("Laser Cannon", Game.Slot(178));
    }
}
