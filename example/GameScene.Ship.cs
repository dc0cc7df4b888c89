// Scene 1: part of the game scene (see GameScene.cs).
// The ship part: the player's ship with its weapons, the three cameras, sound, video, the
// hyperspace jump and speech.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    static void BuildShip()
    {
        var memory = Kit.Asset<gStringMemory>();
        var data = Kit.Asset<gDataSystem>();
        var speech = Kit.Asset<TTSpeechData>();
        speech.BufferLength = 20;
        speech.Speed = 150f;
        speech.speedMultiply = 0.0005f;   // 150 words a minute is about 0.075 s a letter
        speech.Pitch = 50f;
        speech.Gender = TTSpeechData.gender.Male;
        speech.Tone = TTSpeechData.tone.Male1;
        speech.Language = TTSpeechData.String.en;

        // Speech first: TTSpeechV1.Start clears the text that TTSpeechBuffer.Start then sets to "t2s".
        Put(Kit.Add<TTSpeechV1>("TTSpeechV1")).speak = speech;
        Put(Kit.Add<TTSpeechBuffer>("TTSpeechBuffer")).speakData = speech;

        var sound = Put(Kit.Add<SoundManager>("SoundManager"));
        sound.sounds = new[]
        {
            Kit.Sound("menuButton"), Kit.Sound("machine_1", true), Kit.Sound("EngineLoop", true),
            Kit.Sound("RetroRockets", true), Kit.Sound("LaserBlaster"), Kit.Sound("Bomb25"),
            Kit.Sound("FlameEffect", true), Kit.Sound("WarpLoop", true), Kit.Sound("WarpEnd")
        };

        // The ship starts at the origin (SpaceShipMovement.Awake puts it there), looking along +z.
        var ship = Put(Kit.Obj("G5PlayerShip", null, "Player"));
        ship.AddComponent<Rigidbody>().useGravity = false;
        ship.AddComponent<SphereCollider>().radius = 6f;   // holds the laser and missile mounts, so their rays start inside it
        ShipPart("Hull", ship.transform, "HullMesh", Vector3.zero, true);
        ShipPart("Wreck", ship.transform, "ShipWreck", Vector3.zero, false);
        ShipPart("ExhaustConeTop", ship.transform, "exConeTop", new Vector3(0, 1, -6), false);
        ShipPart("ExhaustConeLeft", ship.transform, "exConeLeft", new Vector3(-2, 0, -6), false);
        ShipPart("ExhaustConeRight", ship.transform, "exConeRight", new Vector3(2, 0, -6), false);
        ShipPart("RetroRocketTL", ship.transform, "retroRocketTL", new Vector3(-3, 1, 4), false);
        ShipPart("RetroRocketTR", ship.transform, "retroRocketTR", new Vector3(3, 1, 4), false);
        ShipPart("RetroRocketBL", ship.transform, "retroRocketBL", new Vector3(-3, -1, 4), false);
        ShipPart("RetroRocketBR", ship.transform, "retroRocketBR", new Vector3(3, -1, 4), false);
        ShipPart("RetroRocketSTL", ship.transform, "retroRocketSTL", new Vector3(-4, 1, -3), false);
        ShipPart("RetroRocketSBL", ship.transform, "retroRocketSBL", new Vector3(-4, -1, -3), false);
        ShipPart("RetroRocketSTR", ship.transform, "retroRocketSTR", new Vector3(4, 1, -3), false);
        ShipPart("RetroRocketSBR", ship.transform, "retroRocketSBR", new Vector3(4, -1, -3), false);
        var thrusters = new[] { ShipThruster("ThrusterL", ship.transform, -2f), ShipThruster("ThrusterR", ship.transform, 2f) };
        var laserL = ShipLaser("PlayerLaserL", ship.transform, -3f);
        var laserR = ShipLaser("PlayerLaserR", ship.transform, 3f);
        var missileA = ShipPart("MissileA", ship.transform, "HommingMissileA", new Vector3(-4, -1, 0), true).gameObject;
        var missileB = ShipPart("MissileB", ship.transform, "HommingMissileB", new Vector3(4, -1, 0), true).gameObject;
        // Active: the scripts find it by tag at Awake, and S switches it.
        var shield = ShipPart("Shield", ship.transform, "ShieldMesh", Vector3.zero, true);
        shield.transform.localScale = new Vector3(14, 14, 14);

        // The laser aim point ahead of the ship (PlayerLaserSystem.Awake puts it at laser range);
        // RectalPosition moves the canvas reticle to it.
        var aim = Put(Kit.Obj("RedLaserRectal", ship.transform, "RedLaserRectal"));
        var rectal = aim.AddComponent<RectalPosition>();

        var shipData = Kit.Asset<SpaceShipData>();
        shipData.shipName = "G5";
        shipData.Description = "Trader with two laser cannons and two homing missiles.";
        shipData.scaleV = Vector3.one;
        shipData.FuelReserves = 7f;
        shipData.FuelUsageRate = 10f;
        shipData.MaxElectricalPower = 100f;
        shipData.shieldStrength = 100f;
        shipData.MaxHullTemp = 9000f;
        shipData.cargobaySize = 20f;
        shipData.shipMass = 1f;
        shipData.maxThrust = 4000f;   // the jump portal, 65000 from the star, is some 16 s away
        shipData.laserObject = new[] { laserL, laserR };
        shipData.missileObject = new[] { missileA, missileB };
        shipData.standardWeapons = "Laser Cannon";
        shipData.optionalWeapons = "Portside Missile, Starboard Missile";
        shipData.status = "OK";
        shipData.maxDamage = 5;
        shipData.weaponSf = new[] { 1, 1, 1 };
        shipData.weaponSV = new[] { 0.66f, 0.81f, 0.81f };
        shipData.weaponRange = new[] { 5000, 20000, 20000 };   // the laser's as far as PlayerLaserSystem casts
        shipData.weaponRdelay = new[] { 0.05f, 5f, 5f };
        shipData.weaponRounds = new[] { -1, 1, 1 };

        var movement = ship.AddComponent<SpaceShipMovement>();
        movement.Set("thruster", thrusters);
        movement.Set("turnSpeed", 60f);   // Turn rotates by turnSpeed times deltaTime: 60 degrees a second
        movement.stringMemory = memory;
        movement.mathFunctions = Kit.Asset<gMathFunctions>();
        movement.dataSystem = data;
        movement.data = shipData;
        movement.speakData = speech;
        movement.soundManager = sound;

        var collision = ship.AddComponent<CollisionManager>();
        collision.dataSystem = data;
        collision.stringMemory = memory;
        collision.sound = sound;

        var combat = ship.AddComponent<PlayerCombatSystem>();
        combat.Set("shipData", shipData);
        combat.Set("gMemory", memory);
        combat.Set("data", Kit.Asset<NPCAgentData>());
        combat.Set("sound", sound);
        combat.Set("spawnParentObj", aim);   // the hit flash shows at the aim point

        var targetLock = ship.AddComponent<TargetLockOnSystem>();
        targetLock.Set("speakData", speech);
        targetLock.Set("gData", data);

        // Cameras: FollowCamera shows at the start; FixedCamera looks over the ship and ahead;
        // MonitorsCamera shows the monitors while a market is open.
        var follow = Put(ShipCamera("FollowCamera", null, new Vector3(0, 4, -40), Quaternion.identity, true));
        var followCam = follow.gameObject.AddComponent<FollowCam>();
        followCam.target = ship.transform;
        followCam.cX = 0f;
        followCam.cY = 6f;
        followCam.cZ = -40f;
        followCam.cLK = 2f;
        followCam.slp = 10f;   // a fifth of the gap each physics step: the camera stays close at full speed
        follow.gameObject.AddComponent<FloatingOrigin>().threshold = 1000f;
        var fixedCam = Put(ShipCamera("FixedCamera", ship.transform, new Vector3(0, 15, -35), Quaternion.Euler(15, 0, 0), false));
        var monitors = Put(ShipCamera("MonitorsCamera", null, Vector3.zero, Quaternion.identity, false));
        monitors.depth = 1;
        var cameras = new[] { follow, fixedCam, monitors };
        targetLock.Set("swapCamera", follow);

        var cameraManager = Put(Kit.Add<CameraManager>("CameraManager"));
        cameraManager.cameras = cameras;
        cameraManager.rectalPos = rectal;
        rectal.cameras = cameras;
        rectal.target = aim.transform;

        var video = Put(Kit.Add<VideoManager>("VideoManager"));
        video.videos = new[]
        {
            new Video { name = "HyperJumpFollow", Description = "Hyperspace tunnel", movieClip = Kit.Movie("HyperJumpFollow"), camera = "FollowCamera", loop = true, FarPlane = true },
            new Video { name = "HyperJumpFixed", Description = "Hyperspace tunnel", movieClip = Kit.Movie("HyperJumpFixed"), camera = "FixedCamera", loop = true, FarPlane = true }
        };

        var jump = Put(Kit.Add<HyperSpaceJump>("HyperSpaceJump"));
        jump.Set("camManager", cameraManager);
        jump.stringFunction = Kit.Asset<gStringFunction>();
        jump.stringMemory = memory;
        jump.mathFunctions = Kit.Asset<gMathFunctions>();
        jump.dataSystem = data;
        jump.genEconomy = Kit.Asset<MarketGenerateEconomy>();
        jump.speed = 2f;
        jump.playerShip = ship;
        jump.speakData = speech;
    }

    static void LinkShip()
    {
        var ship = Get<GameObject>("G5PlayerShip");
        var movement = ship.GetComponent<SpaceShipMovement>();
        movement.SolStarRB = Get<Rigidbody>("Star");
        movement.SolStarT = Get<Transform>("Star");
        ship.GetComponent<CollisionManager>().explode = Get<ExplosionEffects>("ExplosionEffects");

        var combat = ship.GetComponent<PlayerCombatSystem>();
        combat.Set("spawn", Get<SpawnManager>("GameManager"));
        combat.Set("headerTxt", Get<Text>("HeaderText"));

        var targetLock = ship.GetComponent<TargetLockOnSystem>();
        targetLock.targetHUD = Get<GameObject>("TargetHUD");
        targetLock.Set("canvasObj", Get<GameObject>("Canvas"));
        targetLock.Set("headerTxt", Get<Text>("HeaderText"));

        Get<RectalPosition>("RedLaserRectal").recImage = Get<GameObject>("RedRectal");

        var jump = Get<HyperSpaceJump>("HyperSpaceJump");
        jump.Set("RedRectal", Get<GameObject>("RedRectal"));
        jump.Set("RadarPortal", Get<GameObject>("RadarPortal"));
        jump.Set("RadarPanel", Get<GameObject>("RadarPanel"));
        jump.creatPlanets = Get<CreatePlanetSystem>("CreatePlanetSystem");
        jump.gameManager = Get<GameManager>("GameManager");
    }

    /// <summary>A piece of the ship's model: a MeshRenderer the scripts switch by its tag.</summary>
    static MeshRenderer ShipPart(string name, Transform ship, string tag, Vector3 position, bool shown)
    {
        var r = Kit.Add<MeshRenderer>(name, ship, tag);
        r.transform.localPosition = position;
        r.material = Kit.Mat(name);
        r.enabled = shown;
        return r;
    }

    static Thruster ShipThruster(string name, Transform ship, float x)
    {
        var light = Kit.Add<Light>(name, ship);
        light.transform.localPosition = new Vector3(x, 0, -6);
        light.intensity = 0f;
        return light.gameObject.AddComponent<Thruster>();
    }

    /// <summary>A laser mount tagged with its name; its beam child casts along its up axis, so it is
    /// turned to point ahead of the ship.</summary>
    static GameObject ShipLaser(string name, Transform ship, float x)
    {
        var mount = Kit.Obj(name, ship, name);
        mount.transform.localPosition = new Vector3(x, 0, 2);
        var beam = Kit.Obj(name + "Beam", mount.transform);
        beam.transform.localRotation = Quaternion.Euler(90, 0, 0);
        beam.AddComponent<LineRenderer>().material = Kit.Mat("RedLaser");
        beam.AddComponent<Light>().color = Color.red;
        var laser = beam.AddComponent<PlayerLaserSystem>();
        laser.Set("laserOffTime", 0.5f);
        laser.Set("maxDistance", 5000f);
        return mount;
    }

    static Camera ShipCamera(string name, Transform parent, Vector3 position, Quaternion rotation, bool shown)
    {
        var cam = Kit.Add<Camera>(name, parent);
        cam.transform.localPosition = position;
        cam.transform.localRotation = rotation;
        cam.nearClipPlane = 0.3f;
        cam.farClipPlane = 1000000f;   // planets and stars are tens of thousands away
        cam.enabled = shown;
        cam.gameObject.AddComponent<AudioListener>().enabled = shown;
        return cam;
    }
}
