// The flight jobs J12-J20 (JOBS.md), one test each, then the rules they rest on; driven by the player's typed commands.
using UnityEngine;
using Xunit;

public class FlightTests : PlayerTest
{
    /// <summary>
    /// Start runs this command script before any assertion. The later checks read the state it
    /// leaves, so changing its waits shifts the height, fuel and timing that every test built on it
    /// expects.
    /// </summary>
    static readonly string[] Climb = { "press Scroller", "move 60", "wait 500", "up" };
    // Climbs, then sinks to a hover about 9.5 high: low enough for the tower ahead (z 62, 12 high) to be in the line of fire.
    static readonly string[] Hover = { "press Scroller", "move 60", "wait 450", "up", "wait 300", "press Scroller -30", "wait 90", "up", "wait 300" };

    /// <summary>
    /// Each helper looks its object up again on every call. A read after Run sees the new state,
    /// and a read after a second Start sees the newly loaded scene. J12 keeps one instance in h
    /// because it stays in one scene.
    /// </summary>
    static BBHelicopterScript Heli => Get<BBHelicopterScript>("HelicopterApache");
    static Vector3 Pos(string name) => Obj(name).transform.position;
    static RigidbodyConstraints Constraints => Get<Rigidbody>("HelicopterApache").constraints;
    /// <summary>
    /// This is true whenever the FreezePositionY bit is set, whatever else is frozen. In the 2D
    /// scene the constraints also carry FreezePositionZ and FreezeRotationY, which this check
    /// ignores.
    /// </summary>
    static bool FrozenY => (Constraints & RigidbodyConstraints.FreezePositionY) != 0;
    /// <summary>
    /// The light's state is read from its shared material's name, which the tests expect to be
    /// Green or Red.
    /// </summary>
    static string Material(string name) => Get<MeshRenderer>(name).sharedMaterial.name;

    [Fact]
    public void J12_ThrottleClimbs_LettingGoHovers_AxesSteer_FuelRunsOut()
    {
        Start("fakeHeliScene", null, Climb);
        var h = Heli;
        // After Climb the helicopter must be above 10 and flying. Altitude must equal world height
        // minus 1.65, compared at one decimal, so a height of 12.34 needs an altitude that rounds
        // to 10.7.
        Assert.True(Pos("HelicopterApache").y > 10 && h._isFlying);
        Assert.Equal(Pos("HelicopterApache").y - 1.65f, h.altitude, 1);
        // Speed must be the rigidbody velocity magnitude times 2.237, within 5 percent: a velocity
        // of 10 allows a speed from 21.25 to 23.49.
        Assert.InRange(h.speed / (Get<Rigidbody>("HelicopterApache").velocity.magnitude * 2.237f), 0.95f, 1.05f);

        Run("wait 300");
        // After 300 more waits the vertical velocity must lie within ±0.5. The force must equal
        // 1300 × 9.81 = 12753 divided by max_Rotor_Force at one decimal, and by now the fuel alert
        // text and alarm must be on.
        Assert.InRange(Get<Rigidbody>("HelicopterApache").velocity.y, -0.5f, 0.5f);
        Assert.Equal(1300 * 9.81f / h.max_Rotor_Force, h.aerodynamicForce, 1);
        Assert.StartsWith("FUEL Alert", Get<TextMesh>("textMessageInfo").text);
        Assert.True(Get<AudioSource>("_alarm").isPlaying);

        // Forward is captured before steering, so the yaw from 50 waits of full input can be
        // measured as more than 10 degrees. That is checked alongside a tilt of over 3 degrees
        // from world up and travel past z 1.
        var before = Obj("HelicopterApache").transform.forward;
        Run("axis Vertical 1", "axis Horizontal 1", "wait 50");
        Assert.True(h.v == 1 && h.h == 1);
        Assert.True(Pos("HelicopterApache").z > 1);
        Assert.True(Vector3.Angle(Vector3.up, Obj("HelicopterApache").transform.up) > 3);
        Assert.True(Vector3.Angle(before, Obj("HelicopterApache").transform.forward) > 10);

        // With both axes back at 0, 550 more waits must use up all fuel. Then v_2 must be -1 and
        // the force must be below 0.5.
        Run("axis Vertical 0", "axis Horizontal 0", "wait 550");
        Assert.Equal(0, h.fuel);
        Assert.Equal(-1, h.v_2);
        Assert.True(h.aerodynamicForce < 0.5f);
    }

    [Fact]
    public void J13_KeepAltitude_OnHoldsHeightGreen_OffFreesItRed()
    {
        Start("Level1", "Android", Climb);
        // The first touch of MUI_KeepQuote turns keep-altitude on and the second turns it off.
        // While it is on, Y is frozen, the light is Green, and the height holds to three decimals
        // for 30 waits even though the force stays above 0.7.
        Run("touch MUI_KeepQuote Began");
        Assert.True(FrozenY);
        Assert.Equal("Green", Material("lightRedGreen"));
        var y = Pos("HelicopterApache").y;
        Run("wait 30");
        Assert.True(Heli.aerodynamicForce > 0.7f);
        Assert.Equal(y, Pos("HelicopterApache").y, 3);

        Run("touch MUI_KeepQuote Began");
        Assert.False(FrozenY);
        Assert.Equal("Red", Material("lightRedGreen"));
        Run("wait 40");
        // Once height is freed, that force above 0.7 must lift the helicopter more than 0.2 within
        // 40 waits.
        Assert.True(Pos("HelicopterApache").y > y + 0.2f);
    }

    [Fact]
    public void J14_OnScreenArrowsSteer_ButtonsShootBombAndChangeCamera_TiltSteers()
    {
        Start("Level1", "Android", Climb);
        // A Stationary touch holds an on-screen arrow, one wait lets it apply, and an Ended touch
        // releases it, after which v and h must both read 0.
        Run("touch MUI_MoveForward Stationary", "wait 1");
        Assert.Equal(1, Heli.v);
        Run("touch MUI_MoveLeftNOF Stationary", "wait 1");
        Assert.Equal(-1, Heli.h);
        Run("touch MUI_MoveForward Ended", "touch MUI_MoveLeftNOF Ended", "wait 1");
        Assert.True(Heli.v == 0 && Heli.h == 0);

        // Began touches fire the missile and the bomb, and 20 waits let their clones appear before
        // they are looked up by name.
        Run("touch MUI_Shoot Began", "touch MUI_Bomb Began", "wait 20");
        Assert.NotNull(Obj("Missile(Clone)"));
        Assert.NotNull(Obj("Bomb(Clone)"));
        Run("touch MUI_ChangeCamera Began");
        Assert.True(Obj("TopCamera").activeSelf);
        Assert.False(Obj("SharedCameraFollow").activeSelf);

        // The second Start reloads the scene. A tilt of (0.3, -0.5, 0) must give v 0.5 and h 0.3,
        // so v follows the negated second tilt value and h the first.
        Start("fakeHeliScene", "Android", "tilt 0.3 -0.5 0", "wait 2");
        Assert.Equal(0.5f, Heli.v, 3);
        Assert.Equal(0.3f, Heli.h, 3);
    }

    [Fact]
    public void J15_DashboardNeedlesFollowTheFlight()
    {
        Start("Level1", null, Climb);
        Run("axis Vertical 1", "wait 20");
        var h = Heli;
        // The helper compares a needle's up vector with world up turned by -degrees about Z,
        // within half a degree. Vector3.Angle gives 0 to 180, so a reading that wraps past a full
        // turn still matches: 370 counts as 10.
        void Needle(string name, float degrees) =>
            Assert.True(Vector3.Angle(Obj(name).transform.up, Quaternion.Euler(0, 0, -degrees) * Vector3.up) < 0.5f, name);
        Assert.True(h.altitude > 10 && h.speed > 5);
        // The needle scales are fixed here. Altitude 100 turns the big altimeter needle 360 and
        // the small one 36, and speed 100 turns its needle 360. Force 1 turns its gauge 333, shown
        // with one decimal, so 0.5 reads 166.5. The compass takes the yaw as degrees unchanged,
        // and fuel 100 is a full turn.
        Needle("AltimeterNeedle", h.altitude * 3.6f);
        Needle("AltimeterNeedleSmall", h.altitude * 0.36f);
        Needle("SpeedometerNeedle", h.speed * 3.6f);
        Needle("ForceGaugeNeedle", h.aerodynamicForce * 333);
        Assert.Equal((h.aerodynamicForce * 333).ToString("F1"), Get<TextMesh>("textRotationValue").text);
        Needle("CompassNeedle", h.airplaneangley);
        Needle("FuelGaugeNeedle", h.fuel * 3.6f);
    }

    [Fact]
    public void J16_MissileLeavesALaunchPoint_FliesAhead_DestroysTheTower()
    {
        Start("Level1", null, Hover);
        // canShoot must be true once hovering, unlike on the ground in OnTheGround_NoWeaponFires.
        Assert.True(Get<BBHeliMissileLauncer>("HelicopterApache").canShoot);
        Run("key Space", "wait 20");
        var m = Obj("Missile(Clone)");
        // The missile may leave any of the three launch points: it must be within 1.5 of one of
        // them 20 waits after Space. It must be past z 15 after 20 more waits, and the tower must
        // be gone 20 waits after that.
        Assert.Contains(new[] { 1, 2, 3 }, i => (m.transform.position - Pos("MissileLaunchPoint" + i)).magnitude < 1.5f);
        Run("wait 20");
        Assert.True(m.transform.position.z > 15);
        Run("wait 20");
        Assert.Null(Obj("EnemyTower"));
        Assert.NotNull(Obj("BigExplosion(Clone)"));
        Assert.NotNull(Obj("Explosion(Clone)"));
        Assert.False(GameConstants.isCrashed);
    }

    [Fact]
    public void J17_BombFallsOnTheBunkerAndDestroysIt()
    {
        Start("Level1", null, Hover);
        // Sixty waits of forward flight and 170 of coasting bring the helicopter to where the bomb
        // released by X lands on the bunker. The bomb's height is sampled once and must drop
        // within 10 waits, and the big explosion must sit exactly at (0, 1.2, 18).
        Run("axis Vertical 1", "wait 60", "axis Vertical 0", "wait 170", "key X", "wait 20");
        var bomb = Obj("Bomb(Clone)");
        var y = bomb.transform.position.y;
        Assert.NotNull(Obj("EnemyBunker"));
        Run("wait 10");
        Assert.True(bomb.transform.position.y < y);
        Run("wait 20");
        Assert.Null(Obj("EnemyBunker"));
        Assert.Equal(new Vector3(0, 1.2f, 18), Pos("BigExplosion(Clone)"));
    }

    [Fact]
    public void J18_MachineGunHitsAndDestroysTheTower()
    {
        Start("Level1", null, Hover);
        // No wait follows the B key, so the tower's removal, an impact beyond z 55, the smoke and
        // the gun sound must all exist as soon as the key is handled.
        Run("key B");
        Assert.Null(Obj("EnemyTower"));
        Assert.True(Pos("BulletImpact(Clone)").z > 55);
        Assert.NotNull(Obj("Smoke(Clone)"));
        Assert.True(Get<AudioSource>("GunEmitter").isPlaying);
    }

    [Fact]
    public void J19_CKeyCyclesCameras_FollowersFollow_AimOverlayOnAimCamera()
    {
        // Each C press moves one step through the cameras in the order follow, top, cockpit, aim
        // and back to follow, and each press turns the previous camera off.
        Start("Level1", null, "key C");
        Assert.True(Obj("TopCamera").activeSelf && !Obj("SharedCameraFollow").activeSelf);
        var behind = Pos("HelicopterApache") - Pos("TopCamera");
        // The top camera must sit 10 from the helicopter horizontally, to two decimals. The height
        // difference is dropped before measuring.
        Assert.Equal(10f, new Vector3(behind.x, 0, behind.z).magnitude, 2);
        Run("key C");
        Assert.True(Obj("CockpitCamera").activeSelf && !Obj("TopCamera").activeSelf);
        Assert.Equal(Pos("HelicopterApache"), Pos("CockpitCamera"));
        Run("key C");
        Assert.True(Obj("AimCamera").activeSelf);
        Assert.Equal(Pos("GunEmitter"), Pos("AimCamera"));
        // The aim overlay must be drawn while the aim camera is active and gone after the next
        // press.
        Assert.Contains("texture: aim red", Engine.GuiDrawn);
        Run("key C");
        Assert.True(Obj("SharedCameraFollow").activeSelf && !Obj("AimCamera").activeSelf);
        Assert.DoesNotContain("texture: aim red", Engine.GuiDrawn);
    }

    [Fact]
    public void J20_HardContactCrashes_MissionFailedDialog()
    {
        // Unlike Hover, which holds the press Scroller -30 step for 90 waits, this script holds it
        // for 400 with no up. The test expects a logged crash, the failed background and no next
        // button.
        Start("Level1", null, "press Scroller", "move 60", "wait 400", "up", "press Scroller -30", "wait 400");
        Assert.True(Logged("Crashed") && GameConstants.isCrashed && GameConstants.isMissionFailed);
        Assert.NotNull(Obj("HeliExplosion(Clone)"));
        Assert.True(Obj("GameOverDialog").activeSelf);
        Assert.True(Obj("gameover_failed_bg").activeSelf);
        Assert.False(Obj("gameover_complete_bg").activeSelf);
        Assert.False(Obj("gameover_button_next").activeSelf);
    }

    [Fact]
    public void LongForwardStickFromAHover_FliesOnPitched_CrashesOnlyOnTheGround()
    {
        Start("Level1", null, Climb);
        // Full forward input for 200 waits must pitch the helicopter over 30 degrees while it
        // stays above 15 and uncrashed. Only after 120 more waits, below height 5, must a crash be
        // flagged.
        Run("wait 100", "axis Vertical 1", "wait 200");
        Assert.True(Pos("HelicopterApache").y > 15);
        Assert.True(Vector3.Angle(Vector3.up, Obj("HelicopterApache").transform.up) > 30);
        Assert.False(GameConstants.isCrashed);
        Run("wait 120");
        Assert.True(GameConstants.isCrashed && Pos("HelicopterApache").y < 5);
    }

    // Rules the jobs rest on.

    [Fact]
    public void OnTheGround_NoWeaponFires()
    {
        // Without Climb the helicopter stays on the ground. There all three launchers report
        // canShoot false, and Space, X and B spawn nothing and leave the tower standing.
        Start("Level1", null, "key Space", "key X", "key B", "wait 20");
        Assert.False(Get<BBHeliWeapons>("HelicopterApache").canShoot);
        Assert.False(Get<BBHeliMissileLauncer>("HelicopterApache").canShoot);
        Assert.False(Get<BBBombLauncher>("HelicopterApache").canShoot);
        Assert.Null(Obj("Missile(Clone)"));
        Assert.Null(Obj("Bomb(Clone)"));
        Assert.Null(Obj("BulletImpact(Clone)"));
        Assert.NotNull(Obj("EnemyTower"));
    }

    [Fact]
    public void KeepAltitude_StallFreesHeight()
    {
        Start("Level1", "Android", Climb);
        // With keep-altitude on, the throttle is pressed to -30 and moved to 0, and Y must stay
        // frozen for 100 waits. Within 120 more waits the force must drop below 0.52, the freeze
        // must end, the light must turn Red and the helicopter must sink more than 0.3.
        Run("touch MUI_KeepQuote Began", "press Scroller -30", "move 0", "wait 100");
        Assert.True(FrozenY);
        var y = Pos("HelicopterApache").y;
        Run("wait 120");
        Assert.True(Heli.aerodynamicForce < 0.52f);
        Assert.False(FrozenY);
        Assert.Equal("Red", Material("lightRedGreen"));
        Assert.True(Pos("HelicopterApache").y < y - 0.3f);
    }

    // On the ground the stall check ends keep-altitude at the next frame: height is freed, the 2D plane stays locked.
    [Fact]
    public void KeepAltitude_In2D_FreeingHeightKeepsThePlaneLocks()
    {
        Start("DemoHeliScene2D", "Android", "touch MUI_KeepQuote Began");
        Assert.True(FrozenY);
        Run("wait 1");
        // The constraints must equal exactly FreezePositionZ plus FreezeRotationY, so freeing
        // height clears only the Y bit that was set one wait earlier.
        Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY, Constraints);
    }

    [Fact]
    public void BombOnWhatIsNotDestructible_ExplodesAndLeavesIt()
    {
        Start("Level1", null, Climb);
        // Dropped straight from the climb, the bomb gives a plain explosion and no big explosion,
        // and the runway remains.
        Run("key X", "wait 60");
        Assert.NotNull(Obj("Explosion(Clone)"));
        Assert.Null(Obj("BigExplosion(Clone)"));
        Assert.NotNull(Obj("Runway"));
    }
}
