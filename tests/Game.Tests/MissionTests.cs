// The flight jobs J21-J28 and the parts J29-J33 (JOBS.md), one test each, then the mission rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : PlayerTest
{
    /// <summary>
    /// This Climb waits 530 before releasing and 300 more after, longer than the flight tests'
    /// version.
    /// </summary>
    static readonly string[] Climb = { "press Scroller", "move 60", "wait 530", "up", "wait 300" };

    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the static GameConstants to
    /// mission 1 in career mode before every test. Tests that need another mission set levelNo
    /// before their Start.
    /// </summary>
    public MissionTests()
    {
        GameConstants.levelNo = 1;
        GameConstants.CurrentGameMode = GameMode.CareerMode;
    }

    static AirCraftHandler Air => Get<AirCraftHandler>("HelicopterApache");
    static string Text(string name) => Get<TextMesh>(name).text;
    /// <summary>
    /// At returns the index of the first log line containing the text, or -1 when none does.
    /// Comparing two indexes checks the order in which events were logged.
    /// </summary>
    static int At(string text) => Engine.Log.FindIndex(l => l.Contains(text));
    static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
    /// <summary>
    /// Turn gives the signed shortest turn between two angles in degrees, from -180 up to but not
    /// including 180. From 350 to 10 it computes ((-340 % 360) + 540) % 360 - 180 = 20; from 10 to
    /// 350 it gives -20.
    /// </summary>
    static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;
    /// <summary>
    /// Near passes when the two vectors are closer than d, 0.001 by default, and prints both on
    /// failure.
    /// </summary>
    static void Near(Vector3 e, Vector3 a, float d = 1e-3f) => Assert.True((e - a).magnitude < d, e + " vs " + a);

    static void Stat(params int[] codes)
    {
        // Stat reports each objective code straight to CheckMissionStat in the given order, then
        // runs 110 waits before the caller asserts on the result.
        foreach (var c in codes) Air.CheckMissionStat(c);
        Run("wait 110");
    }

    [Fact]
    public void J21_TakeOffAndLandingWinMission1_CoinsSaved_NextPlaysMission2()
    {
        // Starting cash of 100 plus the 500 reward gives the 600 shown and saved. Winning must
        // also set l1m2 and raise unlockedlevels to 2.
        PlayerPrefs.SetInt("totalcash", 100);
        Start("Level1", null, "press Scroller", "move 60", "wait 450", "up", "wait 300",
            "press Scroller -30", "wait 135", "up", "wait 300");
        // Code 6 must be logged before code 5.
        Assert.True(At("Mission objective code 6") < At("Mission objective code 5"));
        Assert.True(Logged("Mission Complete"));
        Assert.True(Obj("gameover_complete_bg").activeInHierarchy);
        Assert.False(Obj("gameover_failed_bg").activeSelf);
        Assert.Equal("500", Text("text_reward_value"));
        Assert.Equal("600", Text("text_total_points_value"));
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Assert.Equal(600, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(1, PlayerPrefs.GetInt("l1m2"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedlevels"));
        NoErrors();
        // Next must switch to mission 2, close the dialog and log that mission's three objectives.
        Run("click gameover_button_next");
        Assert.Equal(2, Air.missionNo);
        Assert.False(Obj("GameOverDialog").activeSelf);
        Assert.True(Logged("Mission 2: 3 objectives"));
    }

    [Fact]
    public void J22_ClimbPassesRingsInOrderAndPeopleClimbInToTheRescue()
    {
        GameConstants.levelNo = 11;
        Start("Level1", null, "press Scroller", "move 60", "wait 580", "up", "wait 1100");
        // The expected order is codes 6, 1, 2, 3 and 4, then remaining people 2 and 1, code 8,
        // then 0 people. The -1 check comes first because a missing line gives -1, which would
        // sort first and could pass the order check.
        var order = new[] { 6, 1, 2, 3, 4 }.Select(c => At("Mission objective code " + c)).ToList();
        order.Add(At("Remaining People 2"));
        order.Add(At("Remaining People 1"));
        order.Add(At("Mission objective code 8"));
        order.Add(At("Remaining People 0"));
        Assert.DoesNotContain(-1, order);
        Assert.Equal(order.OrderBy(i => i), order);
        // Six objectives must be done, and Person1 must have been switched off.
        Assert.Equal(6, Air.objectiveIndex);
        Assert.False(Obj("Person1").activeSelf);
        NoErrors();
    }

    [Fact]
    public void J23_EnemyBulletEmptiesHealth_MissionFails_RestartReloads()
    {
        Start("fakeHeliScene", null, Climb);
        Assert.Equal("Health 10/10", Text("HealthBar"));
        // A single hit, counted in damageTaken, must take health from 10/10 to 0/10 and fail the
        // mission. Failure pays nothing and unlocks nothing, so totalcash and l1m2 read 0.
        Run("wait 330");
        Assert.Equal("Health 0/10", Text("HealthBar"));
        Assert.Equal(1, Air.damageTaken);
        Assert.True(Logged("Health Over"));
        Assert.True(Obj("gameover_failed_bg").activeInHierarchy);
        Assert.False(Obj("gameover_complete_bg").activeSelf);
        Assert.False(Obj("gameover_button_next").activeSelf);
        Assert.Equal("1", Text("text_headshot_value"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(0, PlayerPrefs.GetInt("l1m2"));
        // Restart must reload the same scene with full health and with the game-over and failure
        // flags cleared.
        Run("click gameover_button_restart");
        Assert.Equal("fakeHeliScene", Application.loadedLevelName);
        Assert.False(Obj("GameOverDialog").activeSelf);
        Assert.Equal(10f, Get<HealthBar>("HealthBar").CurrentHealth);
        Assert.False(GameConstants.isGameOver || GameConstants.isMissionFailed);
        NoErrors();
    }

    [Fact]
    public void J24_AttackViewMissilesDestroyTheLevelsDrones_ObjectiveReached()
    {
        GameConstants.levelNo = 4;
        Start("Level1", null, Climb);
        // Attack mode turns on the inside camera and the blue aim overlay. Each round drags from
        // textMessageInfo, zooms and waits 150; the second round adds a -96 press on Speedometer
        // before the drag.
        Run("click AttackButton");
        Assert.True(Air.isAttackButtonPressed);
        Assert.True(Get<Camera>("AttackInsideCamera").enabled);
        Assert.Contains("texture: aim blue", Engine.GuiDrawn);
        Run("press textMessageInfo", "wait 2", "up", "click ZoomButton", "wait 150");
        Assert.True(Logged("Player missile fired"));
        Assert.True(Logged("Drone3 Destroyed"));
        // Destroying Drone3 must pay coins and move the objective index to 1. Destroying Drone2
        // then logs objective code 9 and reaches index 2.
        Assert.True(GameConstants.totalCoins > 0);
        Assert.Equal(1, Air.objectiveIndex);
        Run("press textMessageInfo", "press Speedometer -96", "wait 2", "up", "click ZoomButton", "wait 150");
        Assert.True(Logged("Drone2 Destroyed"));
        Assert.True(Logged("Mission objective code 9"));
        Assert.Equal(2, Air.objectiveIndex);
        Assert.False(Obj("Drone3").activeSelf);
        Run("click AttackButton");
        Assert.False(Air.isAttackButtonPressed || Get<Camera>("AttackInsideCamera").enabled);
        NoErrors();
    }

    [Fact]
    public void J25_RadarFollowsTheAircraftAndTurnsItsMarker()
    {
        Start("Level1", null, "press Scroller", "move 60", "wait 150", "axis Vertical 1", "axis Horizontal 1", "wait 100");
        var heli = Obj("HelicopterApache").transform;
        // The radar camera must hang at height 400 straight above the helicopter. The helicopter
        // is first moved more than 2 from the origin and turned more than 20 degrees from heading
        // 0, so neither check can pass at the start pose.
        var radar = Obj("RadarCamera").transform.position;
        Assert.True(new Vector3(heli.position.x, 0, heli.position.z).magnitude > 2f);
        Assert.Equal(heli.position.x, radar.x, 3);
        Assert.Equal(heli.position.z, radar.z, 3);
        Assert.Equal(400f, radar.y);
        Assert.True(Mathf.Abs(Turn(heli.eulerAngles.y, 0)) > 20f);
        // The marker's local z angle must match the helicopter's yaw to two decimals, compared
        // through Turn so that values on either side of 0 and 360 count as close.
        Assert.Equal(0f, Turn(heli.eulerAngles.y, Obj("planeId").transform.localEulerAngles.z), 2);
    }

    [Fact]
    public void J26_HelpTogglesGuiQualityCommandsMobileControls_MainMenuLoadsStartScene()
    {
        // Toggle GUI shows the help panel. The command list label appears only after Show Command
        // List; quality level 1 is applied, the mobile controls hide, and Main Menu loads
        // startScene.
        Start("DemoHeliScene", null, "gui Toggle GUI");
        Assert.Contains("button: Main Menu", Engine.GuiDrawn);
        Run("gui Quality Level 1");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.DoesNotContain("label: KEY - W - Power UP", Engine.GuiDrawn);
        Run("gui Show Command List");
        Assert.Contains("label: KEY - W - Power UP", Engine.GuiDrawn);
        Run("gui Toggle Mobile Commands");
        Assert.False(Obj("MUICompleto").activeSelf);
        Run("gui Main Menu");
        Assert.Equal("startScene", Application.loadedLevelName);
        // QualitySettings is static, so the level is set back to 3 for the tests that follow.
        QualitySettings.SetQualityLevel(3);
    }

    [Fact]
    public void J26_TiltSliderSetsTheTiltFactor_TiltingSteersByIt()
    {
        // With the slider at 1.5 and a second tilt value of -0.2, the engine input must be 1.3 to
        // three decimals.
        Start("fakeHeliScene", "Android", "press Scroller", "move 60", "wait 500", "up", "gui Toggle Tilt Slider(Mobile only)", "slider 1.5", "tilt 0 -0.2 0", "wait 2");
        Assert.Equal(1.5f, Get<getMUIEvents>("MUI_MoveForward").accelerationDeviceInclinationVerticalFactor);
        Assert.Equal(1.3f, Get<BBHelicopterScript>("HelicopterApache").engineInputValue, 3);
    }

    [Fact]
    public void J27_DemoMenuOpensSamplesAndLoadsTheThreeDemoScenes()
    {
        Start("startScene", null, "gui Other examples not in the Pkg");
        Assert.True(Logged("OpenURL: http://www.samples.example/HeliSIMSample.html"));
        // Each demo button is tried from a fresh startScene. The last pair leaves the 2D scene
        // loaded, which is why is2DGame is checked after the loop.
        foreach (var (button, scene) in new[] { ("Fake Heli Scene", "fakeHeliScene"), ("Apache Heli Scene", "DemoHeliScene"), ("2D Apache Heli Scene", "DemoHeliScene2D") })
        {
            Start("startScene", null, "gui " + button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Assert.True(Get<BBHelicopterScript>("HelicopterApache").is2DGame);
    }

    [Fact]
    public void J28_JWritesNumberedScreenshots()
    {
        // Two J presses must write files numbered 0 and 1 in the working directory, each starting
        // with the four given bytes. The finally block deletes them whether or not the checks
        // pass, and File.Delete ignores a file that was never written.
        var files = new[] { 0, 1 }.Select(i => Path.Combine(Directory.GetCurrentDirectory(), "Screenshot_DemoHeliScene_" + i + ".png")).ToArray();
        try
        {
            Start("DemoHeliScene", null, "key J", "key J");
            foreach (var f in files) Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(f).Take(4));
        }
        finally { foreach (var f in files) File.Delete(f); }
    }

    [Fact]
    public void J29_WalkersVehiclesBoatAndTurntablesMove()
    {
        Start("Level1");
        string[] movers = { "Walker", "Jeep", "Soldier", "PatrolBoat" };
        // Start positions and turntable angles are taken before any wait, so the motion over all
        // 200 waits is measured.
        var before = movers.Select(n => Obj(n).transform.position).ToArray();
        float radar = Obj("ShipRadar").transform.eulerAngles.y, weapon = Obj("WeaponDisplay").transform.eulerAngles.y;
        var pts = Enumerable.Range(1, 6).Select(i => Obj("BoatPoint" + i).transform.position).ToArray();
        Run("wait 40");
        var boat = Obj("PatrolBoat").transform.position;
        // At 40 waits the boat must lie within 0.2 of the curve through the six boat points,
        // sampled at 501 even t values. By 200 waits it must rest on the fifth point, the
        // second-to-last, which is where Interp ends at t 1.
        Assert.True(Enumerable.Range(0, 501).Min(i => (CRSpline.Interp(pts, i / 500f) - boat).magnitude) < 0.2f);
        Run("wait 160");
        for (int i = 0; i < movers.Length; i++) Assert.True((Obj(movers[i]).transform.position - before[i]).magnitude > 1f, movers[i]);
        Assert.True((Obj("PatrolBoat").transform.position - pts[4]).magnitude < 0.01f);
        // Over 200 waits the ship radar must turn +100 degrees and the weapon display -160. Turn
        // only pins a result modulo 360, so a turn of +200 would also read -160.
        Assert.Equal(100f, Turn(radar, Obj("ShipRadar").transform.eulerAngles.y), 1);
        Assert.Equal(-160f, Turn(weapon, Obj("WeaponDisplay").transform.eulerAngles.y), 1);
        NoErrors();
    }

    [Fact]
    public void J30_ScalingHelpersAndTouchButton()
    {
        try
        {
            // At 1920x1080, getX(480) = 960 and getY(320) = 540 give scale factors of 2 and
            // 1.6875. These match a 960 by 640 base, the size the finally block restores.
            Screen.width = 1920; Screen.height = 1080;
            Assert.Equal(960f, Utils.getX(480), 3);
            Assert.Equal(540f, Utils.getY(320), 3);
            Start("startScene");
            var inset = new GameObject("Inset");
            inset.AddComponent<GUITexture>().pixelInset = new Rect(96, 64, 192, 128);
            inset.AddComponent<MultiresolutionObject>();
            var go = new GameObject("TouchButton");
            go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            var button = go.AddComponent<Button>();
            int clicks = 0;
            button.TouchDown_Click_Event += () => clicks++;
            Run("wait 1");
            var r = inset.GetComponent<GUITexture>().pixelInset;
            // The inset (96, 64, 192, 128) scales by the same factors to (192, 108, 384, 216): x
            // and width double, while y and height grow 1.6875 times.
            Assert.Equal(new[] { 192f, 108f, 384f, 216f }, new[] { r.x, r.y, r.width, r.height }.Select(f => (float)System.Math.Round(f)));
            // The sprite's x scale must be 640 / 960 × 1920 / 1080, about 1.185.
            Assert.Equal(640f / 960 * 1920 / 1080, go.transform.localScale.x, 3);
            Run("click TouchButton");
            Assert.Equal(1, clicks);
        }
        finally { Screen.width = 960; Screen.height = 640; }
    }

    /// <summary>
    /// This component forwards its OnGUI call to a RateUsDialog that is created with new and driven
    /// only through this component.
    /// </summary>
    class RateUsOwner : MonoBehaviour
    {
        public RateUsDialog dialog;
        void OnGUI() => dialog.OnGUI();
    }

    [Fact]
    public void J31_RateUsButtonsRaiseEvents_GameTimerBarEmptiesAndPauses_TimerToggles()
    {
        Start("startScene");
        var go = new GameObject("Dialogs");
        var rate = go.AddComponent<RateUsOwner>().dialog = new RateUsDialog();
        string pressed = "";
        rate.RateUs_Button_Sure_OnClick += () => pressed += "sure ";
        rate.RateUs_Button_Later_OnClick += () => pressed += "later";
        rate.Show();
        Engine.PressGuiButton("");
        Run("wait 1");
        Assert.Contains("texture: Dialog_Rateus", Engine.GuiDrawn);
        // One mouse press and release at (500, 310) must raise the Sure handler and then the Later
        // handler, giving the text sure later.
        Engine.SetMouse(new Vector3(500, 310, 0), true);
        Run("wait 1");
        Engine.SetMouse(new Vector3(500, 310, 0), false);
        Run("wait 1");
        Assert.Equal("sure later", pressed);

        var timer = go.AddComponent<GameTimer>();
        var clock = go.AddComponent<Timer>();
        // The assertions expect about one elapsed second per 50 waits. After 50 both timers read
        // 1, and Toggle alternates true then false. A hundred paused waits change nothing, and 51
        // more after resuming reach the 2-second duration.
        timer.SetTimeDuration(2); timer.StartTime();
        clock.SetTimeDuration(1); clock.StartTimer();
        Run("wait 50");
        Assert.Equal(1, timer.GetElapsedTime());
        Assert.True(clock.Toggle());
        Assert.False(clock.Toggle());
        timer.Pause(); clock.pause();
        Run("wait 100");
        Assert.Equal(1, timer.GetElapsedTime());
        Assert.Equal(1f, clock.GetElapsedSeconds(), 1);
        timer.Resume(); clock.resume();
        Run("wait 51");
        // The bar width lives in a private field, read by reflection, and must be 0 once the full
        // duration has passed.
        var bar = (Rect)typeof(GameTimer).GetField("timebar_rect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(timer);
        Assert.Equal(0f, bar.width, 0);
        Assert.Equal(2, timer.GetElapsedTime());
        NoErrors();
    }

    [Fact]
    public void J32_CurvesInterpolateEndToEnd_ConstantSpeedSpansAllOfT()
    {
        // Six points span a curve from pts[1] to pts[4]. The 1001 calls only need to return
        // without throwing across all of t, and t 0.9999999 and 1 must both end on pts[4].
        var pts = new[] { new Vector3(-5, 0, 0), Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 3), new Vector3(40, 5, 3), new Vector3(50, 0, 0) };
        for (int i = 0; i <= 1000; i++) CRSpline.InterpConstantSpeed(pts, i / 1000f);
        Near(pts[1], CRSpline.InterpConstantSpeed(pts, 0));
        Near(pts[4], CRSpline.InterpConstantSpeed(pts, 0.9999999f));
        Near(pts[4], CRSpline.InterpConstantSpeed(pts, 1));
        Near(pts[1], CRSpline.Interp(pts, 0));
        Near(pts[4], CRSpline.Interp(pts, 1));
        // A central difference over 0.002 in t approximates the derivative. It must match Velocity
        // times 3, the number of segments between pts[1] and pts[4], within 0.05.
        var slope = (CRSpline.Interp(pts, 0.301f) - CRSpline.Interp(pts, 0.299f)) / 0.002f;
        Near(CRSpline.Velocity(pts, 0.3f) * 3, slope, 0.05f);
        // Worked values: the quadratic with ends a, b and control c gives 0.25a + 0.5c + 0.25b =
        // (2, 2) at 0.5, and 2(c − a) = (4, 8) at 0. The cubic gives 0.125a + 0.375c1 + 0.375c2 +
        // 0.125b = (2, 3) at 0.5, and 3(b − c2) = (0, -12) at 1.
        Vector3 a = Vector3.zero, b = new Vector3(4, 0, 0), c = new Vector3(2, 4, 0), c1 = new Vector3(0, 4, 0), c2 = new Vector3(4, 4, 0);
        Near(new Vector3(2, 2, 0), QuadBez.Interp(a, b, c, 0.5f));
        Near(new Vector3(4, 8, 0), QuadBez.Velocity(a, b, c, 0));
        Near(new Vector3(2, 3, 0), CubicBez.Interp(a, b, c1, c2, 0.5f));
        Near(new Vector3(0, -12, 0), CubicBez.Velocity(a, b, c1, c2, 1));
    }

    [Fact]
    public void J33_VehicleMissionLevelsAndGameConstants()
    {
        var v = new GameObject("Car").AddComponent<Vehicle>();
        // DoDamage must return true on its fifth call and false on the first four and the sixth.
        Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(0, 6).Select(_ => v.DoDamage()));
        // GetLevelValue reads the array by index, and with no array set it gives -1.
        Assert.Equal(9, new MissionLevels { levelValues = new[] { 6, 9 } }.GetLevelValue(1));
        Assert.Equal(-1, new MissionLevels().GetLevelValue(0));
        // Reset must clear the three flags and the coins and set levelNo back to 1.
        GameConstants.isGameOver = GameConstants.isCrashed = GameConstants.isMissionFailed = true;
        GameConstants.totalCoins = 9;
        GameConstants.Reset();
        Assert.False(GameConstants.isGameOver || GameConstants.isCrashed || GameConstants.isMissionFailed);
        Assert.Equal(0, GameConstants.totalCoins);
        Assert.Equal(1, GameConstants.levelNo);
        // removeads 1 alone leaves the restore button enabled, and adding unlocked 1 disables it.
        PlayerPrefs.SetInt("removeads", 1);
        Assert.False(GameConstants.isRestoreButtonDisabled());
        PlayerPrefs.SetInt("unlocked", 1);
        Assert.True(GameConstants.isRestoreButtonDisabled());
    }

    // Rules the jobs rest on.

    [Fact]
    public void Objectives_OnlyTheNextCodeCounts_FreeModeHasNone()
    {
        GameConstants.levelNo = 2;
        Start("Level1");
        // Only the next code in order counts, and mission 2's order must be 6, 1, 5. So in 5, 1,
        // 6, 6, 5, 2 only the first 6 counts and the index is 1; then 1 and 5 complete 3/3.
        Stat(5, 1, 6, 6, 5, 2);
        Assert.Equal(1, Air.objectiveIndex);
        Assert.False(Obj("GameOverDialog").activeSelf);
        Stat(1, 5);
        // The 750 reward must be saved as totalcash 750. Emptying health after the win must still
        // leave the completed dialog, not the failed one.
        Assert.Equal("750", Text("text_reward_value"));
        Assert.Equal("3/3", Text("text_target_objective"));
        Assert.Equal(750, PlayerPrefs.GetInt("totalcash"));
        var health = Get<HealthBar>("HealthBar");
        health.CurrentHealth = 0;
        health.gameCalculation();
        Run("wait 110");
        Assert.True(Obj("gameover_complete_bg").activeInHierarchy);
        Assert.False(Obj("gameover_failed_bg").activeSelf);
        // In free mode the Game scene accepts none of the codes: no objective line is logged and
        // no game over follows.
        GameConstants.CurrentGameMode = GameMode.FreeMode;
        Start("Game");
        Stat(6, 5, 1, 7, 8, 9);
        Assert.False(Logged("Mission objective code"));
        Assert.False(GameConstants.isGameOver);
        Assert.False(Obj("GameOverDialog").activeSelf);
    }

    [Fact]
    public void LastMissionWon_UnlocksNothingMoreAndHidesNext()
    {
        // levelNo 13 must come out as mission 12. Winning it pays 3500, hides Next, keeps
        // unlockedlevels at 12 and never writes l1m13, which still returns the default -1.
        GameConstants.levelNo = 13;
        PlayerPrefs.SetInt("unlockedlevels", 12);
        Start("Level1");
        Assert.Equal(12, Air.missionNo);
        Stat(6, 9, 8, 5);
        Assert.True(Obj("gameover_complete_bg").activeInHierarchy);
        Assert.False(Obj("gameover_button_next").activeSelf);
        Assert.Equal("3500", Text("text_reward_value"));
        Assert.Equal(12, PlayerPrefs.GetInt("unlockedlevels"));
        Assert.Equal(-1, PlayerPrefs.GetInt("l1m13", -1));
    }

    [Fact]
    public void EnemyBulletHit_ShakenCameraComesBackAfterTheBulletIsGone()
    {
        Start("fakeHeliScene", null, Climb);
        float before = 0;
        // The loop steps one wait at a time until the first hit, keeping the camera height from
        // the step before. The hit must raise the camera by more than 1, and 40 waits later it
        // must be back at that height to one decimal.
        while (Air.damageTaken == 0) { before = Obj("SharedCameraFollow").transform.position.y; Run("wait 1"); }
        Assert.True(Obj("SharedCameraFollow").transform.position.y > before + 1);
        Run("wait 40");
        Assert.Equal(before, Obj("SharedCameraFollow").transform.position.y, 1);
    }

    [Fact]
    public void AttackView_FireWithoutDragging_AimsAnew_AHiddenDroneIsNotDestroyedTwice()
    {
        GameConstants.levelNo = 4;
        Start("Level1", null, Climb);
        Run("click AttackButton", "press textMessageInfo", "wait 2", "up");
        // Nine Space presses follow a single drag. After 200 waits nine more must not destroy
        // Drone3 again, so its line appears once and the index stays 1.
        for (int i = 0; i < 9; i++) Run("key Space");
        Assert.True(Logged("Drone3 Destroyed"));
        Run("wait 200");
        for (int i = 0; i < 9; i++) Run("key Space");
        Assert.Equal(1, Engine.Log.Count(l => l.Contains("Drone3 Destroyed")));
        Assert.Equal(1, Air.objectiveIndex);
    }

    [Fact]
    public void Walker_CircularPathVisitsEveryNodeFromItsStartNode_OpenPathStopsAtTheLast_JeepGoesOn()
    {
        Start("Level1");
        var walker = Get<Way_Points>("Walker");
        // This records each change of currentNodeIndex over 500 single waits. Starting at node 1
        // on a circular path, the walker must visit 2 and 3 and wrap to 0.
        var visited = new System.Collections.Generic.List<int> { walker.currentNodeIndex };
        for (int i = 0; i < 500; i++)
        {
            Run("wait 1");
            if (visited[^1] != walker.currentNodeIndex) visited.Add(walker.currentNodeIndex);
        }
        Assert.Equal(new[] { 1, 2, 3, 0 }, visited);
        // With the path made open, the walker must run to node 3 and stop there. Meanwhile the
        // jeep must have moved more than 3 from its first point.
        Get<PathWay>("PathWay").isCircular = false;
        Run("wait 600");
        Assert.Equal(3, walker.currentNodeIndex);
        Assert.True((Obj("Jeep").transform.position - Obj("JeepPoint1").transform.position).magnitude > 3);
        NoErrors();
    }

    [Fact]
    public void MoveOnPath_EasesBetweenTheInnerEnds_ShortPathStays()
    {
        var pts = new[] { new Vector3(0, 0, -10), Vector3.zero, new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(0, 0, 30) };
        var p = new Vector3(5, 5, 5);
        float t = 0;
        // With only three points the position comes back unchanged and t stays 0.
        Assert.Equal(p, Spline.MoveOnPath(pts.Take(3).ToArray(), p, ref t, 10, 50, EasingType.Linear, false, false));
        Assert.Equal(0f, t);
        // t starts 10 × 0.02 / 20 = 0.01 below 0.25, where 20 is the span from pts[1] to pts[3],
        // and one call must reach 0.25. Quadratic easing there gives z 2.5, an eighth of the span
        // and half the 5 a linear move would give.
        t = 0.25f - 10 * 0.02f / 20;
        Vector3 eased = Spline.MoveOnPath(pts, Vector3.zero, ref t, 10, 50, EasingType.Quadratic, true, true);
        Assert.Equal(0.25f, t, 4);
        Assert.Equal(2.5f, eased.z, 2);
        // From 0.995 the step overshoots, so t must clamp to 1 and the position must land on
        // pts[3], the end of the inner span.
        t = 0.995f;
        Near(pts[3], Spline.MoveOnPath(pts, Vector3.zero, ref t, 10, 50, EasingType.Cubic, false, true));
        Assert.Equal(1f, t);
    }
}
