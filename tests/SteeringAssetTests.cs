// Steering and NPC assets, called as the pirate and missile scripts call them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SteeringAssetTests
{
    /// <summary>
    /// Each asset is a new ScriptableObject from CreateInstance. Any state it keeps, such as the
    /// patrol index or which object the avoid asset checks next, starts fresh in every test.
    /// </summary>
    static T Asset<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

    /// <summary>
    /// Creates a new named GameObject at the given position and returns its transform. The name is
    /// what NearestObject reports through nearestName.
    /// </summary>
    static Transform At(float x, float y, float z, string name = "npc")
    {
        var t = new GameObject(name).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    /// <summary>
    /// Adds a Rigidbody with the given velocity to a new object named target. This is for the
    /// pursuit and velocity-match cases, which read that velocity.
    /// </summary>
    static Rigidbody Moving(float x, float y, float z, Vector3 velocity)
    {
        var rb = At(x, y, z, "target").gameObject.AddComponent<Rigidbody>();
        rb.velocity = velocity;
        return rb;
    }

    [Fact]
    public void PirateActionSeeksAndMovesTowardTheTargetAtTheSetSpeed()
    {
        var seek = Asset<SteeringSeek>();
        var move = Asset<SteeringMovement>();
        var npc = At(0, 0, 0);
        var player = At(1000, 0, 0, "player");
        Vector3 steering = Vector3.zero;
        // Seeking a point 1000 away along x with 10 as the speed gives (20, 0, 0), twice the speed
        // along the direction to the target.
        steering += seek.doSeek(player.position, npc.position, 10f);
        Assert.Equal(new Vector3(20, 0, 0), steering);
        // Moving at 5 advances the transform by 5 × Time.deltaTime along the steering and turns it
        // so that forward points along x.
        move.steeringMove(npc, steering, 5f);
        Assert.Equal(new Vector3(5 * Time.deltaTime, 0, 0), npc.position);
        Assert.Equal(Vector3.right, npc.forward);
    }

    [Fact]
    public void EvadeSteersAwayFromATargetInsideTheGapAndIgnoresOneBeyondIt()
    {
        var evade = Asset<SteeringEvade>();
        var npc = At(0, 0, 0);
        // A target 100 ahead gives a push only along -z. At 700 it is outside the evade gap and
        // the result is zero.
        Vector3 away = evade.evade(At(0, 0, 100, "player"), npc);
        Assert.True(away.z < 0 && away.x == 0 && away.y == 0);
        Assert.Equal(Vector3.zero, evade.evade(At(0, 0, 700, "player"), npc));
        // doEvade from a point at z 100 with speed 10 gives exactly (0, 0, -10), the unit
        // direction away times the speed.
        Assert.Equal(new Vector3(0, 0, -10), evade.doEvade(new Vector3(0, 0, 100), Vector3.zero, Vector3.zero, 10f));
    }

    [Fact]
    public void ArriveSlowsWithDistanceInsideTheSlowingRadiusAndKeepsTheSteeringOutside()
    {
        var arrive = Asset<SteeringArrive>();
        var npc = At(0, 0, 0);
        var steering = new Vector3(1, 2, 3);
        // A node 500 away is inside the slowing radius and gives (0, 0, 5). A node 2000 away is
        // outside it, so the steering passed in comes back unchanged.
        Assert.Equal(new Vector3(0, 0, 5), arrive.arrive(At(0, 0, 500, "node"), npc, steering));
        Assert.Equal(steering, arrive.arrive(At(0, 0, 2000, "node"), npc, steering));
    }

    [Fact]
    public void PursuitLeadsASlowTargetByTenSecondsAndAFastOneByItsTimeToCover()
    {
        var pursuit = Asset<SteeringPursuit>();
        var npc = At(0, 0, 0);
        var slow = Moving(0, 0, 1000, new Vector3(10, 0, 0));
        // A target moving at 10 is led by ten seconds, 10 × 10 = 100 on x. A target moving at 500
        // is led by 1000 on x, that is, two seconds.
        Assert.Equal(new Vector3(100, 0, 1000), pursuit.pursuit(npc, slow.transform, slow, 10f, 1f));
        var fast = Moving(0, 0, 1000, new Vector3(500, 0, 0));
        Assert.Equal(new Vector3(1000, 0, 1000), pursuit.pursuit(npc, fast.transform, fast, 10f, 1f));
        // doPursue toward z 1000 at speed 50 moves by 50 × Time.deltaTime along z.
        Assert.Equal(new Vector3(0, 0, 50 * Time.deltaTime), pursuit.doPursue(new Vector3(0, 0, 1000), Vector3.zero, 50f, Vector3.zero, 300f));
    }

    [Fact]
    public void PatrolHoldsItsNodeUntilCloseThenAdvancesAndWrapsAndFindsTheNearestNode()
    {
        var patrol = Asset<SteeringPatrol>();
        var nodes = new[] { At(0, 0, 0, "ss1").gameObject, At(0, 0, 5000, "ss2").gameObject, At(0, 0, 10000, "ss3").gameObject };
        // With currentN at 1, the node at z 5000 is 3000 away, so it is held. At z 4500 the node
        // is 500 away, inside 1000, so the index moves to 2. At z 9500 node 2 is close, and the
        // index wraps to 0.
        patrol.currentN = 1;
        Assert.Equal(new Vector3(0, 0, 5000), patrol.GotoNextNode(nodes, At(0, 0, 2000), 1000, 100f));
        Assert.Equal(new Vector3(0, 0, 10000), patrol.GotoNextNode(nodes, At(0, 0, 4500), 1000, 100f));
        Assert.Equal(new Vector3(0, 0, 0), patrol.GotoNextNode(nodes, At(0, 0, 9500), 1000, 100f));
        Assert.Equal(0, patrol.currentN);
        // From z 8000 the nearest node is index 2. Far above all nodes, the call returns the index
        // it was given, 1.
        Assert.Equal(2, patrol.NearestNode(At(0, 0, 8000), nodes, 0));
        Assert.Equal(1, patrol.NearestNode(At(0, 500000, 0), nodes, 1));
    }

    [Fact]
    public void VelocityMatchAddsTheTargetsVelocityAndFacingNeedsTheCosine()
    {
        var match = Asset<SteeringVelocityMatch>();
        var npc = At(0, 0, 0);
        var target = Moving(0, 0, 100, new Vector3(60, 0, 0));
        // VelocityMatch adds the target's velocity times deltaTime to the steering passed in: 1 +
        // 60 × deltaTime on x.
        Assert.Equal(new Vector3(1 + 60 * Time.deltaTime, 0, 0), match.VelocityMatch(target, npc, Vector3.right));
        // The point (100, 0, 100) is 45° off forward, and cos 45° ≈ 0.707 passes 0.5. A point
        // behind, or at 90° where the cosine is 0, does not pass.
        Assert.True(match.IsFacing(new Vector3(100, 0, 100), npc, 0.5f));
        Assert.False(match.IsFacing(new Vector3(-100, 0, -100), npc, 0.5f));
        Assert.False(match.IsFacing(new Vector3(100, 0, 0), npc, 0.5f));
        // doVelocityMatch toward a target 100 ahead gives 100 × 2 × Time.deltaTime along z.
        Assert.Equal(new Vector3(0, 0, 100 * (Time.deltaTime * 2)), match.doVelocityMatch(At(1000, 0, 100, "target"), At(1000, 0, 0), Vector3.zero));
    }

    [Fact]
    public void AvoidSteersAwayFromCloseObjectsCheckingOnePerCallAndFindTheNearest()
    {
        var avoid = Asset<SteeringAvoid>();
        var npc = At(0, 0, 0);
        var objects = new List<Game_Object>
        {
            new Game_Object { GObject = At(0, 0, 5000, "far").gameObject },
            new Game_Object { GObject = At(0, 0, 100, "rock").gameObject },
        };
        // Successive calls return zero for the far object, then a push away from the rock, then
        // zero again. Each call checks one object, taking them in turn.
        Assert.Equal(Vector3.zero, avoid.AvoidObjects(objects, npc));
        Vector3 away = avoid.AvoidObjects(objects, npc);
        Assert.True(away.z < 0, "away from the rock: " + away);
        Assert.Equal(Vector3.zero, avoid.AvoidObjects(objects, npc));
        Assert.True(avoid.AvoidPlayerShip(At(0, 0, 100, "player"), npc).z < 0);
        objects.Reverse();
        avoid.NearestObject(objects, npc);
        avoid.NearestObject(objects, npc);
        // With the list reversed to rock then far, the third NearestObject call returns the rock
        // at z 100 and names it.
        Assert.Equal(new Vector3(0, 0, 100), avoid.NearestObject(objects, npc));
        Assert.Equal("rock", avoid.nearestName);
        objects[0].GObject.transform.position = new Vector3(0, 0, 8000);
        avoid.NearestObject(objects, npc);
        // Once the rock moves to z 8000, two more calls settle on the far object at z 5000.
        Assert.Equal(new Vector3(0, 0, 5000), avoid.NearestObject(objects, npc));
        objects.RemoveAt(1);
        // RemoveAt(1) drops the far object, leaving only the rock at z 8000. That is too far away
        // to push, so the result is zero.
        Assert.Equal(Vector3.zero, avoid.AvoidObjects(objects, npc));
    }

    [Fact]
    public void VisionSeesAlongTheEyeWithinTheFieldOfViewAndKeepsThatField()
    {
        var vision = Asset<NPCVision>();
        vision.fieldOfView = 45;
        var npc = At(0, 0, 0);
        // With fieldOfView 45, two targets mostly above the NPC are seen and one out along x is
        // not. Calling VisionUpdate must leave the field at 45.
        Assert.True(vision.VisionUpdate(npc, At(0, 100, 10, "player")));
        Assert.True(vision.VisionUpdate(npc, At(0, 100, 50, "player")));
        Assert.False(vision.VisionUpdate(npc, At(100, 0, 0, "player")));
        Assert.Equal(45, vision.fieldOfView);
    }

    [Theory]
    [InlineData(199f, true)]
    [InlineData(200f, false)]
    public void ActionAndRadarVisionTriggerOnlyInsideTheirDistance(float distance, bool inside)
    {
        // Both checks are strict: 199 is inside a distance of 200, and 200 itself is not.
        Assert.Equal(inside, Asset<NPCAction>().npcAction(distance, 200f));
        Assert.Equal(inside, Asset<NPCRadarVision>().VisionUpdate(distance, 200f));
    }

    [Fact]
    public void PidMovementTurnsToTheDirectionAndThrustsTowardTheSetSpeed()
    {
        var pid = Asset<PirateNPCMovement>();
        var npc = At(0, 0, 0);
        // A zero direction leaves the NPC where it is. The first step along x then moves it
        // forward with under 0.001 of drift on z.
        pid.movementUpdate(npc, Vector3.zero, 10000f, 100f, 50f);
        Assert.Equal(Vector3.zero, npc.position);
        pid.movementUpdate(npc, Vector3.right, 10000f, 100f, 50f);
        float first = npc.position.x;
        Assert.True(first > 0 && Mathf.Abs(npc.position.z) < 0.001f, "first step " + npc.position);
        pid.movementUpdate(npc, Vector3.right, 10000f, 100f, 50f);
        float second = npc.position.x - first;
        // The second step with the same error must be positive but under a hundredth of the first,
        // so the first step's size comes from the derivative kick.
        Assert.True(second > 0 && second < first / 100, "a steady error has no derivative kick: " + second);
        var fast = At(0, 0, 0);
        Asset<PirateNPCMovement>().movementUpdate(fast, Vector3.forward, 10000f, 100f, 150f);
        // At 150, above the set speed of 100, the step goes back along -z.
        Assert.True(fast.position.z < 0, "over the set speed it thrusts back: " + fast.position);
    }

    [Fact]
    public void PathMovementSlowsToOrbitSpeedNearItsNode()
    {
        var move = Asset<SteeringMovement>();
        var near = At(0, 0, 0);
        // Within the shown cases, a node 6000 away counts as near and moves the NPC only 5 per
        // call. At 8000 it moves the full 50.
        move.pathMovement(near, new Vector3(0, 0, 6000), 50f);
        Assert.Equal(new Vector3(0, 0, 5), near.position);
        var far = At(0, 0, 0);
        move.pathMovement(far, new Vector3(0, 0, 8000), 50f);
        Assert.Equal(new Vector3(0, 0, 50), far.position);
    }
}
