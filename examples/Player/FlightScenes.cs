// The flight scenes: Level1 (career), Game (free mode) and the flight kit's demo scenes, as Unity's scene files would hold them.
// One builder makes them all. The aircraft faces +z (+x in 2D, where the whole world is turned a quarter).
// The HUD lies far off around the Hud Camera (1000, 1000), the on-screen controls around the MUI_Camera (2000, 1000).
using System.Collections.Generic;
using UnityEngine;
using Mui = getMUIEvents.MUICommand;
using MuiType = getMUIEvents.MUICommandButtType;

public static partial class Scenes
{
    /// <summary>
    /// Level1 takes every default: a 3D career flight with 100 fuel, single Sensor mode, no tilt
    /// steering and enemy bullets dealing 1 damage.
    /// </summary>
    static void BuildLevel1() { Flight(); }
    static void BuildGame() { Flight(multiSensor: true); }
    /// <summary>
    /// This demo turns on tilt steering for the on-screen controls, starts with 15 fuel instead of
    /// 100, and gives 10 damage to both the enemy bullet prefab and the bullet already in flight.
    /// </summary>
    static void BuildFakeHeli() { Flight(demo: true, tilt: true, fuel: 15, bulletDamage: 10); }
    static void BuildDemoHeli() { Flight(demo: true); }
    /// <summary>
    /// The 2D demo turns both the world and the aircraft by 90 degrees about y and adds the
    /// orthographic Camera2D.
    /// </summary>
    static void BuildDemoHeli2D() { Flight(demo: true, is2D: true); }

    static void BuildStartScene()
    {
        Cam("Main Camera", tag: "MainCamera");
        // The demo menu's window is 400 by 520 pixels, with its corner at (20, 20).
        Obj("DemoMenu").AddComponent<mainMenu>().windowRect = new Rect(20, 20, 400, 520);
    }

    /// <summary>
    /// Shorthand that keeps the long position and size lists below readable.
    /// </summary>
    static Vector3 F3(float x, float y, float z) { return new Vector3(x, y, z); }

    // An object with a box collider of that size (its scale stays 1).
    static GameObject FBox(string name, GameObject parent, Vector3 p, Vector3 size, string tag = null, bool trigger = false, int layer = 0)
    {
        // The size goes on the collider, not the transform, so objects parented under a box keep
        // unscaled local positions.
        var go = Obj(name, parent, p.x, p.y, p.z, tag);
        var b = go.AddComponent<BoxCollider>();
        b.size = size; b.isTrigger = trigger;
        // Layer defaults to 0; the aircraft's own parts use layer 2 and the on-screen buttons use
        // layer 10.
        go.layer = layer;
        return go;
    }

    // An effect prefab (explosion, smoke, impact) that removes itself.
    static GameObject FEffect(string name, float life)
    {
        var go = Obj(name);
        // life is the number of seconds BBAutodestroy is given: 3 for explosions, 5 for smoke and
        // the aircraft's own explosion, 1 for bullet impacts.
        go.AddComponent<BBAutodestroy>().destroyInSec = life;
        go.AddComponent<ParticleSystem>();
        Sound(go).playOnAwake = true;
        return Prefab(go);
    }

    // A projectile (tagged missile so that the aircraft's own sensors and damage body let it pass).
    static GameObject FShot(string name, float size, bool gravity, float mass = 1)
    {
        // The box is three times longer along z, the forward axis, than across. For example, size
        // 0.3 gives 0.3 x 0.3 x 0.9.
        var go = FBox(name, null, Vector3.zero, F3(size, size, size * 3), "missile");
        var rb = go.AddComponent<Rigidbody>();
        // Missiles and both kinds of bullet pass gravity false; only the bomb falls.
        rb.useGravity = gravity; rb.mass = mass;
        return go;
    }

    /// <summary>
    /// Used twice: once for the enemy bullet prefab (no parent, at the origin) and once for the
    /// bullet already flying at the start.
    /// </summary>
    static BulletHandler FEnemyBullet(string name, GameObject parent, Vector3 p, GameObject expl, GameObject smoke, float damage)
    {
        // A light 0.1 mass with no gravity, so the bullet is not pulled down.
        var go = FShot(name, 0.5f, false, 0.1f);
        // The parent is set before localPosition, so p is measured from the parent; with no
        // parent, p is a world position.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = p;
        var b = go.AddComponent<BulletHandler>();
        b.explosion = expl; b.smoke = smoke; b.damage = damage; b.isBullet = true; b.autodestroySec = 40;
        return b;
    }

    static Camera FCam(string name, GameObject parent, Vector3 p, bool active = true, string tag = "MainCamera")
    {
        var c = Cam(name, tag: tag, parent: parent);
        c.transform.localPosition = p;
        // These settings override whatever Cam set up, so every flight camera is perspective with
        // a 60-degree field of view.
        c.orthographic = false;
        c.fieldOfView = 60;
        // Only the object is switched off here; the camera component itself stays enabled for the
        // scripts that later activate the object.
        if (!active) c.gameObject.SetActive(false);
        return c;
    }

    static MeshRenderer FMesh(GameObject go, Color c)
    {
        var r = go.AddComponent<MeshRenderer>();
        // Each call makes a new material, so recolouring one mesh leaves every other mesh
        // unchanged.
        r.sharedMaterial = new Material { color = c };
        return r;
    }

    // A gauge with its needles at the zero reading.
    static BBRotatePlane FGauge(string name, GameObject hud, float x, BBRotatePlane.strumentType type, BBHelicopterScript heli, bool two)
    {
        // Every gauge sits on one row at y 7.5 and z 10. Callers space them 3 units apart along x,
        // from -6 for the altimeter to 9 for the fuel gauge.
        var go = Obj(name, hud, x, 7.5f, 10);
        AddSprite(go);
        var g = go.AddComponent<BBRotatePlane>();
        g._strumentType = type; g._BBFlyControl = heli;
        // Every gauge gets a main needle; only two-needle gauges (the altimeter and speedometer
        // here) also get the small one.
        g.needleSeconds = Obj(name + "Needle", go).transform;
        if (two) g.needleMinutes = Obj(name + "NeedleSmall", go).transform;
        return g;
    }

    // An on-screen button (layer 10, which sendMUIEvents raycasts for); tilt-capable ones take the tilt as it is (level = 0).
    static void FMui(List<GameObject> list, string name, GameObject panel, float x, float y, Mui cmd, MuiType type, bool accel = false)
    {
        // A 3 x 3 x 1 box placed on the panel's plane at z 0.
        var go = FBox(name, panel, F3(x, y, 0), F3(3, 3, 1), layer: 10);
        FMesh(go, Color.white);
        var m = go.AddComponent<getMUIEvents>();
        m._MUICommand = cmd; m._MUICommandButtType = type; m.canUseAcceleration = accel; m.doLog = false;
        m.accelerationDeviceInclinationVerticalFactor = 0;
        list.Add(go);
    }

    /// <summary>
    /// Builds one whole flight scene in this order: prefabs, HUD camera and game-over dialog,
    /// world, aircraft, cameras, HUD widgets, on-screen controls, the timer and in-flight bullet,
    /// and finally the demo-only objects. Objects that later ones point at are created first.
    /// </summary>
    static void Flight(bool demo = false, bool is2D = false, bool tilt = false, bool multiSensor = false, float fuel = 100, float bulletDamage = 1)
    {
        // Prefabs: effects, missiles, bombs, the player's and the enemy's bullets.
        var expl = FEffect("Explosion", 3); var big = FEffect("BigExplosion", 3); var smoke = FEffect("Smoke", 5);
        // The aircraft's own explosion lasts 5 s, longer than the 3 s target explosions.
        var impact = FEffect("BulletImpact", 1); var heliExpl = FEffect("HeliExplosion", 5);
        var missile = FShot("Missile", 0.3f, false);
        var mt = missile.AddComponent<MissileTrajectory>();
        mt.explosion = expl; mt.smoke = smoke; mt.bigExplosion = big;
        // Prefab is called only after MissileTrajectory has its effect references, so the prefab
        // carries them; the bomb and player shot follow the same order.
        Prefab(missile);
        var bomb = FShot("Bomb", 0.5f, true);
        var bt = bomb.AddComponent<BBBombTraiectory>();
        bt.explosion = expl; bt.bigExplosion = big; bt.smoke = smoke;
        Prefab(bomb);
        var playerShot = FShot("PlayerMissile", 0.3f, false);
        var bp = playerShot.AddComponent<BulletHandlerPlayer>();
        bp.explosion = expl; bp.smoke = smoke; bp.isBullet = true; bp.speedFactor = 100;
        Prefab(playerShot);
        Prefab(FEnemyBullet("EnemyBullet", null, Vector3.zero, expl, smoke, bulletDamage).gameObject);
        // This one clip is shared by every sound the scene assigns: damage, water, gun, missiles,
        // bombs, alarm and the attack camera.
        AudioClip clip = (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));

        // The game-over dialog first: its Start runs before the aircraft's, which hides it.
        var hudCam = Cam("Hud Camera", 1000, 1000, 10, "HUDCamera");
        var hud = hudCam.gameObject;
        // The dialog sits at local z 9, one unit away from the HUD widgets, which all use z 10.
        var dialog = Obj("GameOverDialog", hud, 0, 0, 9);
        // The failed and complete backgrounds are the same 512 x 384 size and overlap at the
        // dialog's centre.
        AddSprite(Obj("gameover_failed_bg", dialog), 512, 384);
        AddSprite(Obj("gameover_complete_bg", dialog), 512, 384);
        // Restart and next sit symmetrically at x -3 and 3, y -4, and both are handed the HUD
        // camera.
        Button("gameover_button_restart", dialog, -3, -4).cam = hudCam;
        Button("gameover_button_next", dialog, 3, -4).cam = hudCam;
        // The four result texts stack down x = 2, from y 3 to y 0, one unit apart.
        Text("text_headshot_value", dialog, 2, 3);
        Text("text_reward_value", dialog, 2, 2);
        Text("text_target_objective", dialog, 2, 1);
        Text("text_total_points_value", dialog, 2, 0);
        var gameOver = dialog.AddComponent<GameOverDialog>();

        // The world (turned a quarter in 2D so that "ahead" is the aircraft's +x there).
        var world = Obj("World");
        // Ground spans z -45 to 400 (177.5 ± 222.5) with its top at y 0. The sea spans z -445 to
        // -45 with its top at y -0.5, so the two meet at z -45, with the sea half a unit lower.
        FBox("Ground", world, F3(0, -10, 177.5f), F3(800, 20, 445));
        FBox("Sea", world, F3(0, -10.5f, -245), F3(800, 20, 400), "Finish");
        // The runway's top is at y 0.2 (-4.8 + 5), just above the ground, and it runs from z -30
        // to 30 under the aircraft's start.
        FBox("Runway", world, F3(0, -4.8f, 0), F3(20, 10, 60), "Runway");
        // The ship's deck top is at y 5.5 and spans z -110 to -50, entirely over the sea.
        var ship = FBox("Ship", world, F3(0, 2.5f, -80), F3(24, 6, 60), "ShipRunway");
        Obj("ShipRadar", ship, 8, 4, -20).AddComponent<RotationScript>();
        Obj("WeaponDisplay", world, 16, 1, 0).AddComponent<WeaponRotation>();
        // Rings stacked over the take-off spot: a vertical climb passes them in order.
        for (int i = 1; i <= 4; i++)
            FBox("RingGate" + i, Obj("Ring" + i, world, 0, 20 + 10 * i, 0), Vector3.zero, F3(14, 1, 14), "Hurdle", true).AddComponent<Hurdle>().tag = i;
        // The bunker's top is at y 2.2, covering z 13 to 23; the 12-high tower stands at z 62.
        FBox("EnemyBunker", world, F3(0, 1.2f, 18), F3(10, 2, 10), "destructible");
        FBox("EnemyTower", world, F3(0, 6, 62), F3(30, 12, 4), "destructible");
        var drones = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // The three drones hover at height 45 and z 90, at x -16, 0 and 16.
            var d = FBox("Drone" + (i + 1), world, F3(i * 16 - 16, 45, 90), F3(15, 6, 6), "DroneEnemy");
            foreach (var part in new[] { "DroneBody", "DroneRotorL", "DroneRotorR" }) Obj(part, d);
            // Each drone's blast object starts inactive.
            Obj("DroneBlast", d, active: false);
            drones.Add(d);
        }
        // MissionDetail's NoOfBasesArr receives exactly these three drones, in creation order.
        Obj("MissionDetail").AddComponent<MissionDetail>().NoOfBasesArr = drones.ToArray();
        // People on a roof walk a circle (radius 0.4 / 0.5 degrees a frame) that passes through the take-off column at height 70.
        FBox("RescueRoof", world, F3(54, 64, 0), F3(92, 10, 100));
        for (int i = 0; i < 3; i++)
        {
            // r = 0.4 / (0.5° in radians) = 0.4 / 0.00873 ≈ 45.8. The centre is (r, 0), so the
            // walkers start at angles 0, 120 and 240: (91.7, 0), (22.9, 39.7) and (22.9, -39.7) in
            // x and z. The box bottoms at 69.05 sit just above the roof's top at 69.
            float a = i * 120 * Mathf.Deg2Rad, r = 0.4f / (0.5f * Mathf.Deg2Rad);
            var p = FBox("Person" + (i + 1), world, F3(r + r * Mathf.Cos(a), 69.95f, r * Mathf.Sin(a)), F3(0.6f, 1.8f, 0.6f), "people");
            // The yaws are 180, 60 and -60, so each person's facing turns 120 degrees along with
            // its place on the circle.
            p.transform.localRotation = Quaternion.Euler(0, 180 - i * 120, 0);
            var prb = p.AddComponent<Rigidbody>();
            // Without gravity, the people keep the height they were placed at.
            prb.useGravity = false; prb.mass = 70;
            p.AddComponent<Animation>().clip = new AnimationClip { name = "Walk" };
            p.AddComponent<PeopleScript>();
            p.AddComponent<RotationScript>();
        }
        // Walkers on a path, a NavMesh agent with its follower, a boat on a spline.
        var path = Obj("PathWay", world, -80, 0.5f, 20);
        var nodes = new Transform[4];
        // The four nodes form a 30-unit square, local (0,0), (0,30), (30,30) and (30,0) in x and
        // z; isCircular closes it back to the first node.
        for (int i = 0; i < 4; i++) nodes[i] = Obj("Node" + (i + 1), path, i == 2 || i == 3 ? 30 : 0, 0, i == 1 || i == 2 ? 30 : 0).transform;
        var pw = path.AddComponent<PathWay>();
        pw.nodes = nodes; pw.isCircular = true;
        var w = Obj("Walker", world, -85, 0.5f, 15).AddComponent<Way_Points>();
        // The walker starts outside the path at (-85, 15) and heads first for the second node,
        // nodes[1], not the first.
        w.path = pw; w.objectToMoveTowards = nodes[1]; w.isCustomStart = true; w.speed = 10; w.turnSpeed = 20;
        var points = new Transform[3];
        // The jeep's points lie at (-100, 60), (-120, 90) and (-140, 120) in x and z.
        for (int i = 0; i < 3; i++) points[i] = Obj("JeepPoint" + (i + 1), world, -100 - 20 * i, 0.5f, 60 + 30 * i).transform;
        var jeep = Obj("Jeep", world, -90, 0.5f, 50);
        var jeepAgent = jeep.AddComponent<NavMeshAgent>();
        jeepAgent.speed = 8; jeepAgent.stoppingDistance = 2;
        jeep.AddComponent<playerHandler>().randomPoint = points;
        var soldier = Obj("Soldier", world, -70, 0.5f, 50);
        soldier.AddComponent<NavMeshAgent>().speed = 4;
        // The soldier's destination is the jeep's transform itself.
        soldier.AddComponent<PlayerChildHandler>().destination = jeep.transform;
        var boatPath = Obj("BoatPath", world, 60, 0, -200);
        // Mathf.Sin takes radians, so i = 0..5 swings x between about -19 and 18 while z steps 25
        // at a time up to 125.
        for (int i = 0; i < 6; i++) Obj("BoatPoint" + (i + 1), boatPath, 20 * Mathf.Sin(i), 0, 25 * i);
        var boat = Obj("PatrolBoat", world, 60, 0, -200);
        boat.AddComponent<CustomPath>().pathObject = boatPath;
        // The world is turned only after all its children are placed, so the whole layout turns
        // together; a 90-degree yaw carries +z onto +x.
        if (is2D) world.transform.rotation = Quaternion.Euler(0, 90, 0);

        // The aircraft, standing on the runway.
        var heli = Obj("HelicopterApache", null, 0, 1.7f, 0, "Player");
        // The aircraft gets the same turn as the world, so its +z nose points along the world's
        // +x.
        if (is2D) heli.transform.rotation = Quaternion.Euler(0, 90, 0);
        var rb = heli.AddComponent<Rigidbody>();
        rb.mass = 1300;
        // In 2D, freezing z position and y rotation keeps the aircraft in the x-y plane, facing
        // the same way.
        if (is2D) rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
        var rotor = Sound(heli); rotor.loop = true; rotor.playOnAwake = true;
        // The damage body is a solid 4 x 3 x 12 box on layer 2; collisionFactor is 4.
        var body = FBox("DamageBody", heli, Vector3.zero, F3(4, 3, 12), "PlayerCollider", false, 2);
        Sound(body);
        var dmg = body.AddComponent<BBHeliDamageControl>();
        dmg.selfExplosion = heliExpl; dmg.clip = clip; dmg.water_clip = clip; dmg.collisionFactor = 4;
        // With the aircraft at y 1.7, FlyCheck spans y -0.7 to 0.3, so while standing it overlaps
        // the runway top at 0.2.
        FBox("FlyCheck", heli, F3(0, -1.9f, 0), F3(3, 1, 8), null, true, 2).AddComponent<BBTrigerCheckOnFly>();
        // isSensorModeEnabled is the inverse of multiSensor: on in Level1 and the demos, off in
        // free mode.
        FBox("Sensor", heli, F3(0, -1, 0), F3(1, 0.5f, 1), null, true, 2).AddComponent<Sensor>().isSensorModeEnabled = !multiSensor;
        FBox("MultiSensor", heli, Vector3.zero, F3(2, 2, 2), null, true, 2).AddComponent<MultiSensor>();
        // altitudeSensor ends up at world y 0.25 when standing, 0.05 above the runway top.
        Obj("altitudeSensor", heli, 0, -1.45f, 0);
        FBox("Rope", heli, F3(3, -0.5f, 0), F3(0.3f, 2, 0.3f), "rope", false, 2);
        // The rope's top, where the people climb in: its own kinematic body so that it is what they touch.
        FBox("ClimbTop", heli, F3(0, 15, 0), F3(8, 1, 14), "climbHurdle1", false, 2).AddComponent<Rigidbody>().isKinematic = true;
        var mainRotor = Obj("MainRotor", heli, 0, 1.8f, 0);
        var tailRotor = Obj("TailRotor", heli, 0.4f, 1, -6.5f);
        var launch = new GameObject[3];
        // The three missile launch points sit at x -1.5, 0 and 1.5, 7.5 units ahead and 0.8 below.
        for (int i = 0; i < 3; i++) launch[i] = Obj("MissileLaunchPoint" + (i + 1), heli, i * 1.5f - 1.5f, -0.8f, 7.5f);
        var bombPoint = Obj("BombLaunchPoint", heli, 0, -3.5f, 0);
        var gun = Obj("GunEmitter", heli, 0, -1, 6.2f);
        // The gun's emitter is created with emit off.
        gun.AddComponent<ParticleEmitter>().emit = false;
        Sound(gun).clip = clip;

        var hs = heli.AddComponent<BBHelicopterScript>();
        hs.is2DGame = is2D; hs.main_Rotor_GameObject = mainRotor; hs.tail_Rotor_GameObject = tailRotor;
        hs.fuel = fuel; hs.fuelConsume = 0.02f;
        // The array holds red first, then green.
        hs._greenRedMAT = new[] { new Material { name = "Red", color = Color.red }, new Material { name = "Green", color = Color.green } };
        var w1 = heli.AddComponent<BBHeliWeapons>();
        // The machine gun starts active with a 0.1 s fire delay.
        w1.gun_Emitter_Object = gun; w1.weapon_Fire_Delay = 0.1f; w1.bullet_Impact_Prefab = impact; w1.isMachineGunActive = true;
        w1.smoke = smoke; w1.bigExplosion = big; w1._aimTEX = (Texture2D)Resources.Load("2D/aim red", typeof(Texture2D));
        var ml = heli.AddComponent<BBHeliMissileLauncer>();
        ml.missile = missile; ml.missileSound = clip; ml.isLaucherActive = true;
        ml.missileLaunchPoint_1 = launch[0]; ml.missileLaunchPoint_2 = launch[1]; ml.missileLaunchPoint_3 = launch[2];
        var bl = heli.AddComponent<BBBombLauncher>();
        bl.bomb = bomb; bl.bombSound = clip; bl.bombLaunchPoint = bombPoint; bl.isLaucherActive = true;
        heli.AddComponent<PlaneCollisionDetection>().prefab_detonator = big;
        heli.AddComponent<BBPlatformCheck>();
        var air = heli.AddComponent<AirCraftHandler>();
        air.gameOverDialog = gameOver;

        // Cameras: the four the C key cycles (the fourth aims), the attack view inside, the radar over the aircraft.
        var follow = FCam("SharedCameraFollow", null, F3(0, 6.7f, -10));
        // Of the four cycled cameras, only the follow camera starts active; the other three are
        // created inactive.
        follow.gameObject.AddComponent<NewSmoothFollow>();
        var top = FCam("TopCamera", null, F3(0, 60, 0), false);
        var topFollow = top.gameObject.AddComponent<SmoothFollow>();
        // The top view trails the aircraft from 60 units up.
        topFollow.target = heli.transform; topFollow.height = 60;
        var cockpit = FCam("CockpitCamera", null, F3(0, 2.5f, 2), false);
        var ft = cockpit.gameObject.AddComponent<FollowTransform>();
        ft.targetTransform = heli.transform; ft.faceForward = true;
        // The aim camera follows the gun emitter, not the aircraft, facing forward.
        var aim = FCam("AimCamera", null, F3(0, 0.7f, 6.2f), false);
        ft = aim.gameObject.AddComponent<FollowTransform>();
        ft.targetTransform = gun.transform; ft.faceForward = true;
        var cc = heli.AddComponent<BBCamerasControl>();
        // totCameras matches the four entries in Cameras; the 2D camera and attack view are not in
        // the list.
        cc.is2DGame = is2D; cc.totCameras = 4;
        cc.Cameras = new[] { follow.gameObject, top.gameObject, cockpit.gameObject, aim.gameObject };
        if (is2D)
        {
            var side = FCam("Camera2D", null, F3(0, 3.7f, -20));
            // An orthographic size of 12 shows 24 world units from the bottom of the screen to the
            // top.
            side.orthographic = true; side.orthographicSize = 12;
            ft = side.gameObject.AddComponent<FollowTransform>();
            // The followed point is a child of the aircraft, 20 units along its local x and 2 up.
            ft.targetTransform = Obj("Camera2DPoint", heli, 20, 2, 0).transform;
        }
        // Parented to the aircraft and given a null tag. Only the camera component is disabled, so
        // the object and its scripts stay active.
        var attack = FCam("AttackInsideCamera", heli, F3(0, 0.5f, 0), true, null);
        attack.enabled = false;
        Sound(attack.gameObject).clip = clip;
        var ghp = attack.gameObject.AddComponent<GunHandlerPlayer>();
        ghp.missile = playerShot; ghp.firePoint = Obj("AttackFirePoint", attack.gameObject, 0, 0, 8).transform;
        var fch = attack.gameObject.AddComponent<FireControlHandler>();
        fch.camera = attack; fch.playerController = air; fch.GHP = ghp; fch.explosion = big;
        fch.crosshair = (Texture2D)Resources.Load("2D/aim blue", typeof(Texture2D));
        // The fire and zoom buttons get blank 100 x 100 textures.
        fch.fireButton = new Texture2D(100, 100); fch.zoomButton = new Texture2D(100, 100);
        fch.missileSound = clip; fch.BlastSound = clip;
        fch.MuzzleFlash = Obj("MuzzleFlash", attack.gameObject, 0, 0, 7).AddComponent<ParticleSystem>();
        // The muzzle flash is set not to play on awake.
        fch.MuzzleFlash.playOnAwake = false;
        var radar = Cam("RadarCamera", 0, 400, 60);
        radar.gameObject.AddComponent<RadarController>().AircraftModel = heli;

        // The HUD: throttle scroller, gauges, texts, health, radar marker, alarm, keep-altitude light, buttons.
        var bar = Obj("ScrollerBar", hud, -12.7f, -4, 10);
        // The throttle bar sits at the HUD's left edge, x -12.7, with the scroller one unit up on
        // it.
        AddSprite(bar, 32, 128);
        var scroller = FBox("Scroller", bar, F3(0, 1, 0), F3(1.5f, 4, 1), "Scroller");
        AddSprite(scroller, 48, 48);
        // The drag script receives the HUD camera's object.
        scroller.AddComponent<ScrollerDragScript>().cameraObject = hud;
        FGauge("Altimeter", hud, -6, BBRotatePlane.strumentType.altimeter, hs, true);
        FGauge("Speedometer", hud, -3, BBRotatePlane.strumentType.speed, hs, true);
        var force = FGauge("ForceGauge", hud, 0, BBRotatePlane.strumentType.force, hs, false);
        // The force gauge alone shows a number, starting at "0.0", 1.5 below its centre.
        force.rotationValue = Text("textRotationValue", force.gameObject, 0, -1.5f, "0.0");
        FGauge("Compass", hud, 3, BBRotatePlane.strumentType.compass, hs, false);
        FGauge("Horizon", hud, 6, BBRotatePlane.strumentType.horizon, hs, false);
        FGauge("FuelGauge", hud, 9, BBRotatePlane.strumentType.fuel, hs, false);
        // The position is reset to z 10, the same plane as the gauges.
        Text("textMessageInfo", hud, 0, 4.5f).transform.localPosition = F3(0, 4.5f, 10);
        var health = Text("HealthBar", hud, -11, 8.5f);
        health.transform.localPosition = F3(-11, 8.5f, 10);
        var fill = Obj("HealthBarFill", health.gameObject, 0, -0.6f, 0);
        AddSprite(fill, 128, 16);
        // HealthBar receives the fill sprite's transform, 0.6 below the text.
        health.gameObject.AddComponent<HealthBar>().bar = fill.transform;
        var radarFrame = Obj("Radar", hud, 12, 6.5f, 10);
        AddSprite(radarFrame, 96, 96);
        // planeId sits at the radar frame's centre.
        Obj("planeId", radarFrame);
        var alarm = Sound(Obj("_alarm", hud, 0, 0, 10));
        alarm.clip = clip; alarm.loop = true;
        // The light starts red.
        FMesh(Obj("lightRedGreen", hud, 12, 3.5f, 10), Color.red);
        var shift = Obj("ControlShiftButton", hud, 12, -2, 10);
        AddSprite(shift);
        // AirCraftHandler receives the ControlShiftButton object.
        air.ControlShiftButton = shift;
        Button("AttackButton", hud, 12, 1).transform.localPosition = F3(12, 1, 10);
        // Where FireControlHandler draws its fire and zoom buttons (screen rectangles), so the player can click them.
        Obj("FireButton", hud, 12.42f, -6.95f, 10);
        // Like FireButton, ZoomButton is an empty marker with no components.
        Obj("ZoomButton", hud, 7.97f, -7.97f, 10);

        // On-screen controls (sendMUIEvents reads touches on phones).
        var muiCam = Cam("MUI_Camera", 2000, 1000, 17);
        // MUICompleto is the object demo scenes give BBCommandInfo as MobileCommands.
        var complete = Obj("MUICompleto", muiCam.gameObject, 0, 0, 10);
        var panel = Obj("MUI_Panel", complete);
        // The helicopter script receives the panel holding every on-screen button.
        hs.MUI_Panel = panel;
        var mui = new List<GameObject>();
        // S marks hold-type buttons, T tap buttons.
        var S = MuiType.stationaryOver; var T = MuiType.tapOver;
        // The four movement buttons form a cross around (-20, -10), 4 apart: forward at y -6, back
        // at y -14, left at x -24, right at x -16. They are the only buttons with accel true.
        FMui(mui, "MUI_MoveForward", panel, -20, -6, Mui.moveForward, S, true);
        FMui(mui, "MUI_MoveBack", panel, -20, -14, Mui.moveBack, S, true);
        FMui(mui, "MUI_MoveLeftNOF", panel, -24, -10, Mui.moveLeft, S, true);
        FMui(mui, "MUI_MoveRight", panel, -16, -10, Mui.moveRight, S, true);
        // The joystick sits above the cross at y 6 and is the only moveOver button.
        FMui(mui, "MUI_Joystick", panel, -20, 6, Mui.moveJoystick, MuiType.moveOver);
        // The weapon and camera buttons zigzag up the right side, alternating between x 20 and 24
        // from y -12 to 4.
        FMui(mui, "MUI_Shoot", panel, 20, -12, Mui.shoot, T);
        FMui(mui, "MUI_MachineGun", panel, 24, -8, Mui.shootAutomatic, S);
        FMui(mui, "MUI_Bomb", panel, 20, -4, Mui.bomb, T);
        FMui(mui, "MUI_ChangeCamera", panel, 24, 0, Mui.changeCamera, T);
        FMui(mui, "MUI_KeepQuote", panel, 20, 4, Mui.keepQuote, T);
        var send = muiCam.gameObject.AddComponent<sendMUIEvents>();
        // MUIObjectUseAcceleration starts empty; tilt is only true in the FakeHeli scene.
        send.MUICommands = mui.ToArray(); send.MUIObjectUseAcceleration = new List<GameObject>(); send.useInputAccelerationToMove = tilt;

        // The Timer object is built for every flight scene, demos included.
        Obj("Timer").AddComponent<Timer>();
        // An enemy bullet on its way from far off: it homes in on the aircraft about 20 s after the start.
        FEnemyBullet("EnemyBulletInFlight", null, F3(0, 400, 20000), expl, smoke, bulletDamage);

        // Only the demos get the command info and the screenshot object.
        if (demo)
        {
            var info = Obj("CommandInfo").AddComponent<BBCommandInfo>();
            info.MobileCommands = complete; info.activateTiltSliderCheck = true;
            // The screenshot object's level name follows is2D: "DemoHeliScene2D" or
            // "DemoHeliScene".
            Obj("ScreenShooter").AddComponent<BBGetScreenShoot>().levelName = is2D ? "DemoHeliScene2D" : "DemoHeliScene";
        }
    }
}
