// Scene 1: part of the game scene (see GameScene.cs).
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    // Set in BuildWorld, linked to the other parts' objects in LinkWorld.
    static Component pirateAi;
    static makeRadarObject pirateRadar, missileRadar;
    static HomingMissile missile;
    static ExplosionEffects explosionEffects;

    static void BuildWorld()
    {
        var memory = Kit.Asset<gStringMemory>();
        var function = Kit.Asset<gStringFunction>();
        var math = Kit.Asset<gMathFunctions>();
        var dataSystem = Kit.Asset<gDataSystem>();
        var files = Kit.Asset<FileFunctions>();
        files.stringFunction = function;
        files.stringMemory = memory;
        // products already holds an entry per commodity: the asset's array is filled when it is made.
        var economy = Kit.Asset<MarketGenerateEconomy>();
        economy.stringMemory = memory;
        economy.stringFunction = function;
        economy.fileFunctions = files;

        // The pirate's data. It takes the player on within depthOfField, which reaches the start from
        // ss4 and is inside its laser range (8500); maxDamage 3: the fourth laser hit destroys it.
        var npcData = Kit.Asset<NPCAgentData>();
        npcData.pirateName = "PirateShipA";
        npcData.Description = "Pirate raider";
        npcData.FuelReserves = 100;
        npcData.shieldStrength = 50;
        npcData.cargobaySize = 20;
        npcData.standardWeapons = "Laser";
        npcData.stdWeaponMaxRange = 4000;
        npcData.optionalWeapons = "None";
        npcData.optWeaponMaxRange = 0;
        npcData.state = "Patrol";
        npcData.minDepthOfField = 1000;
        npcData.evadeDist = 800;
        npcData.maxDamage = 3;
        npcData.damageType = "";
        npcData.Mass = 1500;
        npcData.rotSpeed = 10.2f;
        npcData.setSpeed = 2000;
        npcData.minSpeed = 150;
        npcData.maxSpeed = 1500;
        npcData.fieldOfView = 100;
        npcData.depthOfField = 8000;
        npcData.accuracyNode = 1000;

        var missileData = Kit.Asset<HommingMissileData>();
        missileData.missileName = "HommingMissile";
        missileData.Description = "Homing missile";
        missileData.depthOfField = 10000;
        missileData.setSpeed = 2000;
        missileData.maxSpeed = 2000;
        missileData.minSpeed = 100;
        missileData.minDistance = 100;
        missileData.maxDamage = 1;
        missileData.damageType = "missile";

        var stationData = Kit.Asset<SpaceStationData>();
        stationData.shipName = "SpaceStation";
        stationData.Description = "Orbiting space station";
        stationData.standardWeapons = "Laser";
        stationData.optionalWeapons = "Missile";
        stationData.maxDamage = 100;
        stationData.damageType = "STH01";
        stationData.ColliderRadius = 575;

        var seek = Kit.Asset<SteeringSeek>();
        var move = Kit.Asset<SteeringMovement>();
        // Near a patrol node the pirate moves orbit_speed each physics step: 1000 a second.
        move.orbit_speed = 20;
        move.minSteeringRotation = 9;
        move.maxSteeringRotation = 10;
        var avoid = Kit.Asset<SteeringAvoid>();
        avoid.distanceBetween = 600;
        avoid.sepMaxAcceleration = 100;
        var patrol = Kit.Asset<SteeringPatrol>();
        patrol.currentN = 3;
        patrol.minDistance = 300;
        var evade = Kit.Asset<SteeringEvade>();
        evade.distanceBetween = 600;
        evade.sepMaxAcceleration = 60;

        // The galaxy comes first: its Awake loads the log and fills the slots the others read.
        var galaxy = Kit.Add<GalaxySectors>("GalaxySectors");
        galaxy.stringFunction = function;
        galaxy.stringMemory = memory;
        galaxy.fileFunctions = files;
        Put(galaxy);

        // The star; its Start moves it to (0, 0, -80000).
        var star = Kit.Obj("Star", null, "Star");
        var starBody = star.AddComponent<Rigidbody>();
        starBody.useGravity = false;
        starBody.isKinematic = true;
        var starLight = star.AddComponent<Light>();
        starLight.type = LightType.Point;
        var corona = Kit.Obj("StarCorona", star.transform);
        corona.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Star Corona");
        // The star's mesh: the pirate spawns beside it, the first planet's orbit plus 25000 out
        // along z (for the start system some 34000 ahead of the start).
        var starMesh = Kit.Obj("004_mesh", star.transform, "004_mesh");
        starMesh.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Star Surface");
        var starControl = star.AddComponent<StarControl_move>();
        starControl.LightObj = starLight;
        starControl.stringMemory = memory;
        starControl.dataSystem = dataSystem;
        starControl.Set("starCoronaT", corona.transform);
        Put(star);

        // The system: 4 extra stars, then the 6 planets; made before GameManager, so its Start
        // records the orbits (slot 250 on) before the pirate's spawn distance is read from them.
        var system = Kit.Add<CreatePlanetSystem>("CreatePlanetSystem");
        system.stringMemory = memory;
        system.dataSystem = dataSystem;
        system.stringFunction = function;
        system.skybox = new[] { Kit.Mat("Skybox Blue"), Kit.Mat("Skybox Red"), Kit.Mat("Skybox Green"), Kit.Mat("Skybox Purple"),
            Kit.Mat("Skybox Orange"), Kit.Mat("Skybox Nebula"), Kit.Mat("Skybox Dust"), Kit.Mat("Skybox Dark") };
        var solar = new GameObject[10];
        for (int i = 0; i < 4; i++)
        {
            solar[i] = Kit.Obj("ExtraStar" + (i + 1), system.transform);
            solar[i].transform.position = new Vector3(i < 2 ? -60000 : 60000, 0, i % 2 == 0 ? -140000 : -20000);
            solar[i].transform.localScale = new Vector3(3000, 3000, 3000);
            solar[i].AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Star Surface");
        }
        for (int i = 0; i < 6; i++)
        {
            var planet = Kit.Obj("Planet" + (i + 1), system.transform);
            planet.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Planet Rocky");
            var orbit = planet.AddComponent<PlanetOrbitControl>();
            orbit.dataSystem = dataSystem;
            orbit.stringMemory = memory;
            orbit.mathFunctions = math;
            orbit.planetIndex = i;
            // One material per planet frame value 0 to 5 (slot 173).
            planet.AddComponent<SwapMaterial>().material = new[] { Kit.Mat("Planet Rocky"), Kit.Mat("Planet Ocean"), Kit.Mat("Planet Gas"),
                Kit.Mat("Planet Ice"), Kit.Mat("Planet Desert"), Kit.Mat("Planet Lava") };
            solar[4 + i] = planet;
        }
        system.SolarObjects = solar;
        Put(system);

        // The home planet, behind and below the start, that the station and the moon circle.
        var home = Kit.Obj("HomePlanet");
        home.transform.position = new Vector3(0, -2500, -4000);
        home.transform.localScale = new Vector3(1500, 1500, 1500);
        home.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Planet Ocean");

        // The moon circles the home planet (radius from slot 200), off to the side of the station.
        var moon = Kit.Obj("Moon");
        moon.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Moon");
        var moonOrbit = moon.AddComponent<MoonOrbit>();
        moonOrbit.targeOrbit = home;
        moonOrbit.mathFunctions = math;
        moonOrbit.stringMemory = memory;
        moonOrbit.sp = 1.5707964f;

        var sun = Kit.Obj("SunLight");
        sun.transform.rotation = Quaternion.Euler(30, 0, 0);
        sun.AddComponent<Light>().type = LightType.Directional;
        sun.AddComponent<SunLite>();
        Put(sun);

        // The space station circles the home planet 16000 out, 12000 ahead of the start.
        var station = Kit.Obj("SpaceStation");
        station.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Space Station");
        var stationBody = station.AddComponent<Rigidbody>();
        stationBody.mass = 100000;
        stationBody.useGravity = false;
        stationBody.isKinematic = true;
        var stationOrbit = station.AddComponent<SpaceStationOrbit>();
        stationOrbit.mathFunctions = math;
        stationOrbit.targeOrbit = home;
        var stationCollision = station.AddComponent<StationCollisionManager>();
        stationCollision.Set("dataSystem", dataSystem);
        stationCollision.Set("gMemory", memory);
        stationCollision.stringFunction = function;
        stationCollision.Set("data", stationData);
        stationCollision.Set("speakData", Kit.Asset<TTSpeechData>());
        stationCollision.radius = 575;
        station.AddComponent<GravityBody>();
        var hull = Kit.Obj("StationHull", station.transform);
        hull.AddComponent<SphereCollider>().radius = 20;
        var ring = Kit.Obj("StationRing", station.transform);
        ring.transform.localPosition = new Vector3(0, 0, 15);
        ring.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Space Station Ring");
        ring.AddComponent<SphereCollider>().radius = 10;
        var doorFrame = Kit.Obj("StationDoor", station.transform);
        doorFrame.transform.localPosition = new Vector3(0, 0, -20);
        var doorAnimation = doorFrame.AddComponent<Animation>();
        var doorClose = new AnimationClip { name = "DoorClose" };
        doorAnimation.clips = new[] { new AnimationClip { name = "DoorOpen" }, doorClose };
        doorAnimation.clip = doorClose;
        // The door's own collider: the station's collider switch leaves "DoorRB" to DoorControl.
        var door = Kit.Obj("DoorRB", doorFrame.transform);
        door.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Station Door");
        door.AddComponent<SphereCollider>().radius = 2;
        var doorControl = door.AddComponent<DoorControl>();
        doorControl.Set("data", dataSystem);
        doorControl.Set("proximity", 100f);
        Put(station);

        // The satellites ring the station 5000 out; the pirate patrols them, from ss4, the one
        // nearest the start (patrol.currentN 3).
        for (int i = 0; i < 7; i++)
        {
            var satellite = Kit.Obj("ss" + (i + 1));
            satellite.transform.localScale = new Vector3(20, 20, 20);
            satellite.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Satellite");
            var satelliteOrbit = satellite.AddComponent<SataliteOrbit>();
            satelliteOrbit.targeOrbit = station;
            satelliteOrbit.mathFunctions = math;
            satelliteOrbit.sp = i;
        }

        // Explosion of a destroyed pirate (and of a missile's hit).
        var bigBang = Kit.Prefab("ExplosionBig", typeof(MeshRenderer));
        var explosion = Kit.Add<Explosion>("Explosion");
        explosion.Set("ExplosionPrefab", bigBang);
        explosion.Set("Scale", new Vector3(30, 30, 30));
        explosion.Set("TimeOut", 3f);
        Put(explosion);

        // The player ship's wreck explosion and flames, and the plasma of a pirate's laser hit.
        var plasmaImpact = Kit.Prefab("PlasmaImpact", typeof(MeshRenderer));
        explosionEffects = Kit.Add<ExplosionEffects>("ExplosionEffects");
        explosionEffects.explodes = new[]
        {
            new Explode { ExplosionName = "BigExplosion", exScale = 3, ExplosionPrefab = Kit.Prefab("BigExplosion", typeof(MeshRenderer)) },
            new Explode { ExplosionName = "FlameEffect", exScale = 2, ExplosionPrefab = Kit.Prefab("FlameEffect", typeof(MeshRenderer)) },
            new Explode { ExplosionName = "PlasmaExplosion", exScale = 1, ExplosionPrefab = Kit.Prefab("PlasmaExplosion", typeof(MeshRenderer)), ImpactPrefab = plasmaImpact },
        };
        Put(explosionEffects);

        // Prefab "PirateShipA": its lasers sit inside its collider, near its axis, so a shot lines
        // up with where it steers and does not hit the ship itself.
        var pirate = Kit.Prefab("PirateShipA", typeof(MeshRenderer), typeof(Rigidbody), typeof(SphereCollider));
        pirate.GetComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Pirate Ship");
        pirate.GetComponent<Rigidbody>().mass = npcData.Mass;
        pirate.GetComponent<Rigidbody>().useGravity = false;
        pirate.GetComponent<SphereCollider>().radius = 0.5f;
        var laserTop = PirateLaser("LaserTop", pirate.transform, 0.05f, memory);
        var laserBottom = PirateLaser("LaserBottom", pirate.transform, -0.05f, memory);
        // EnemySpaceShipAi is internal to the scripts' assembly, so it is added by its type.
        pirateAi = pirate.AddComponent(typeof(GameManager).Assembly.GetType("EnemySpaceShipAi"));
        pirateAi.Set("data", npcData);
        pirateAi.Set("gData", dataSystem);
        pirateAi.Set("gMemory", memory);
        pirateAi.Set("shipData", Kit.Asset<SpaceShipData>());
        pirateAi.Set("seek", seek);
        pirateAi.Set("move", move);
        pirateAi.Set("avoid", avoid);
        pirateAi.Set("patrol", patrol);
        pirateAi.Set("evade", evade);
        pirateAi.Set("laserTopGO", laserTop);
        pirateAi.Set("laserBottomGO", laserBottom);
        // Patrol speed far from a node: a twentieth of it each physics step, 5000 a second.
        pirateAi.Set("speed", 2000f);
        pirateAi.Set("turnSpeed", 10f);
        pirateAi.Set("acceleration", 20f);
        pirateAi.Set("fireRate", 100);
        pirateAi.Set("shootLaser", -1);
        var pirateData = pirate.AddComponent<PirateDataManager>();
        pirateData.data = npcData;
        pirateData.memory = memory;
        pirateRadar = pirate.AddComponent<makeRadarObject>();
        Put(pirate);

        // Prefab "HommingMissile": flies at the locked target.
        var missileObject = Kit.Prefab("HommingMissile", typeof(MeshRenderer));
        missileObject.GetComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Homming Missile");
        missile = missileObject.AddComponent<HomingMissile>();
        missile.Set("data", missileData);
        missile.Set("gMemory", memory);
        missile.Set("seek", seek);
        missile.Set("move", move);
        missile.Set("explode", explosion);
        missile.turnSpeed = 20;
        missile.acceleration = 20;
        missileRadar = missileObject.AddComponent<makeRadarObject>();
        Put(missileObject);

        var damage = Kit.Prefab("ExplosionDamage", typeof(MeshRenderer));
        Put(damage);

        var manager = Kit.Obj("GameManager");
        var spawn = manager.AddComponent<SpawnManager>();
        spawn.spawns = new[]
        {
            new Spawn { spawnName = "PirateShipA", Description = "Pirate ship", SpawnPrefab = pirate, Awake = true, Scale = 10, TimeOut = -1 },
            // The missile's own time out is 15 s; this removes it once it has had its chance.
            new Spawn { spawnName = "HommingMissile", Description = "Homing missile", SpawnPrefab = missileObject, Awake = true, Scale = 2, TimeOut = 10 },
            new Spawn { spawnName = "ExplosionDamage", Description = "Laser hit on a pirate", SpawnPrefab = damage, Awake = true, Scale = 5, TimeOut = 2 },
        };
        var game = manager.AddComponent<GameManager>();
        game.stringMemory = memory;
        game.stringFunction = function;
        game.spawn = spawn;
        stationCollision.Set("spawn", spawn);
        Put(manager);
    }

    /// <summary>One of the pirate's two lasers.</summary>
    static GameObject PirateLaser(string name, Transform pirate, float height, gStringMemory memory)
    {
        var laser = Kit.Obj(name, pirate);
        laser.transform.localPosition = new Vector3(0, height, 0.2f);
        laser.AddComponent<LineRenderer>().positionCount = 2;
        laser.AddComponent<Light>().color = Color.red;
        var npcLaser = laser.AddComponent<PirateNPCLaser>();
        npcLaser.Set("laserOffTime", 0.055f);
        npcLaser.Set("maxDistance", 8500f);
        npcLaser.stringMemory = memory;
        return laser;
    }

    static void LinkWorld()
    {
        var player = Get<GameObject>("G5PlayerShip");
        var sound = Get<SoundManager>("SoundManager");
        pirateAi.Set("playerTrans", player.transform);
        pirateAi.Set("sound", sound);
        pirateRadar.image = Get<Image>("RadarIcon");
        pirateRadar.newText = Get<GameObject>("RadarText");
        missile.Set("playerShip", player);
        missile.Set("sound", sound);
        missileRadar.image = Get<Image>("RadarIcon");
        missileRadar.newText = Get<GameObject>("RadarText");
        // The wreck's explosion and flames play on the player's ship.
        foreach (var e in explosionEffects.explodes) e.TargetPrefab = player;
    }
}
