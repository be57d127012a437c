// The menu jobs J1-J11 (JOBS.md), one test each, then the rules they rest on; driven by the player's typed commands.
using UnityEngine;
using Xunit;

public class MenuTests : PlayerTest
{
    /// <summary>
    /// Shown reads activeSelf, the object's own flag, so an object under a hidden parent can still
    /// count as shown. ButtonOn asks DialogButton.GetActive instead.
    /// </summary>
    static bool Shown(string name) => Obj(name).activeSelf;
    static bool ButtonOn(string name) => Get<DialogButton>(name).GetActive();
    static bool SoundPlayed() => Get<AudioSource>("ButtonSound").isPlaying;

    [Fact]
    public void J1_LoadingBlocksPulseThenMainMenuLoads()
    {
        Start("Loading", null, "wait 30");
        // After 30 waits the first loading block must be scaled above 1.1 in x. The scene must
        // still be Loading at 90 waits and MainMenu by 290.
        Assert.True(Obj("Block1").transform.localScale.x > 1.1f);
        Run("wait 60");
        Assert.Equal("Loading", Application.loadedLevelName);
        Run("wait 200");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void J2_PlayShowsLevelSelectionInCareerMode()
    {
        // The mode is set to FreeMode before Start, so CareerMode afterwards can only come from
        // the Play click.
        GameConstants.CurrentGameMode = GameMode.FreeMode;
        Start("MainMenu", null, "click PlayButton");
        Assert.Equal(GameMode.CareerMode, GameConstants.CurrentGameMode);
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("MainMenu"));
        Assert.True(SoundPlayed());
        Assert.True(Logged("interstitial-on-start"));
    }

    [Fact]
    public void J3_MoreAndFeedbackOpenTheirLinks()
    {
        Start("MainMenu", null, "click more", "click FeedbackButton");
        // Both clicks are checked only through OpenURL log lines; the feedback line is a mailto
        // address built from AGameUtils.EMAIL_ID.
        Assert.True(Logged("OpenURL: https://play.google.com/store/apps/developer"));
        Assert.True(Logged("OpenURL: mailto:" + AGameUtils.EMAIL_ID));
    }

    [Fact]
    public void J4_RemoveAdsAndRestoreUnpaidChangeNothing()
    {
        // Without payment both buttons only log. Ads stay on, the button stays shown and the
        // removal pref reads 0.
        Start("MainMenu", null, "click RemoveAdsButton", "click RestoreButton");
        Assert.True(Logged("not paid: nothing changed"));
        Assert.True(Logged("nothing to restore"));
        Assert.True(GameConstants.isAdsEnabled);
        Assert.True(Shown("RemoveAdsButton"));
        Assert.Equal(0, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
    }

    [Fact]
    public void J4_RemoveAdsPaidDisablesAdsAndHidesTheButton()
    {
        // Store.paid is set before Start so the click finds the purchase paid. The removal pref
        // must become 1, showAds -1, and the banner must be hidden.
        Store.paid = true;
        Start("MainMenu", null, "click RemoveAdsButton");
        Assert.False(GameConstants.isAdsEnabled);
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.Equal(-1, PlayerPrefs.GetInt("showAds"));
        Assert.False(Shown("RemoveAdsButton"));
        Assert.True(Logged("banner hidden"));
    }

    [Fact]
    public void J5_EscapeShowsExitDialog_NoClosesIt_YesQuits()
    {
        // Escape opens the exit dialog and logs the interstitial request. No closes it without
        // quitting, while Escape followed by Yes sets Engine.QuitRequested.
        Start("MainMenu", null, "key Escape");
        Assert.True(Shown("ExitDialog"));
        Assert.True(Logged("interstitial-on-start"));
        Run("click NoButton");
        Assert.False(Shown("ExitDialog"));
        Assert.False(Engine.QuitRequested);
        Run("key Escape", "click YesButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J6_MissionOneOpen_LockedMissionShowsDialogAndDisablesButtons()
    {
        // Mission 1 is open and shows the pressed sprite. Mission 2 has no l1m2 pref here, so it
        // is locked. While its dialog is up, the first and last mission buttons are disabled and
        // levelNo stays 1 until Ok re-enables them.
        Start("MainMenu", null, "click PlayButton", "click MissionButton1");
        Assert.Equal("pressed", Get<SpriteRenderer>("MissionButton1").sprite.name);
        Run("click MissionButton2");
        Assert.True(Shown("LockedMissionDialog"));
        Assert.False(ButtonOn("MissionButton1"));
        Assert.False(ButtonOn("MissionButton12"));
        Assert.Equal(1, GameConstants.levelNo);
        Run("click LockedOkButton");
        Assert.False(Shown("LockedMissionDialog"));
        Assert.True(ButtonOn("MissionButton1"));
    }

    [Fact]
    public void J7_ChosenMissionIsTheOneFlown()
    {
        // Setting l1m2 to 1 unlocks mission 2. The choice must pass through the weapon scene,
        // which records Level1 as the selected level, and arrive as levelNo 2 and missionNo 2.
        PlayerPrefs.SetInt("l1m2", 1);
        Start("MainMenu", null, "click PlayButton", "click MissionButton2", "click GameStartButton");
        Assert.Equal("WeaponSelectionScene", Application.loadedLevelName);
        Assert.Equal("Level1", PlayerPrefs.GetString("selectedLevel"));
        Run("click WeaponPlayButton");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(2, GameConstants.levelNo);
        Assert.Equal(2, Get<AirCraftHandler>("HelicopterApache").missionNo);
    }

    [Fact]
    public void J8_RateUsOpensMarketOnAndroid_ElsewhereOnlyClicks()
    {
        Start("MainMenu", "Android", "click RateusButton");
        Assert.True(Logged("OpenURL: market://details?id=" + AGameUtils.PACKAGE_NAME));
        // The false check on the second run depends on Start beginning a fresh log, since the
        // Android run has just logged an OpenURL line. Off Android the click only plays the sound.
        Start("MainMenu", null, "click RateusButton");
        Assert.False(Logged("OpenURL"));
        Assert.True(SoundPlayed());
    }

    [Fact]
    public void J9_StoreOpensWeaponShopOverMainMenu_BackReturns()
    {
        // Store and Back swap which of the two panels, weapon shop or main menu, is shown.
        Start("MainMenu", null, "click StoreButton");
        Assert.True(Shown("WeaponSelection"));
        Assert.False(Shown("MainMenu"));
        Run("click BackButton");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("WeaponSelection"));
    }

    [Fact]
    public void J10_ModeSelection_BackToMainMenu_CareerToLevelSelection()
    {
        // ModeSelection starts hidden. Back returns to the main menu, while Career goes on to
        // level selection and sets CareerMode.
        Start("MainMenu", null);
        Assert.False(Shown("ModeSelection"));
        Run("click ModeButton");
        Assert.True(Shown("ModeSelection"));
        Assert.False(Shown("MainMenu"));
        Run("click ModeBackButton");
        Assert.True(Shown("MainMenu"));
        Run("click ModeButton", "click CareerModeButton");
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("ModeSelection"));
        Assert.Equal(GameMode.CareerMode, GameConstants.CurrentGameMode);
    }

    [Fact]
    public void J11_BuyWithEnoughCoinsSaves_WithoutShowsDialog_OkClosesIt()
    {
        // Worked numbers: 5000 coins less the 4500 cost of weapon 1 leaves 500, which is saved to
        // totalcash and shown as text. Weapon 2 costs more than 500, so buying it only opens the
        // dialog and changes no pref.
        PlayerPrefs.SetInt("totalcash", 5000);
        Start("WeaponSelectionScene", null, "click WeaponLabel1");
        Assert.Equal("5000", Get<TextMesh>("text_total_cash").text);
        Assert.Equal("4500", Get<TextMesh>("text_Cost").text);
        Assert.True(Shown("Locked"));
        Run("click BuyButton");
        Assert.Equal("500", Get<TextMesh>("text_total_cash").text);
        Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(1, PlayerPrefs.GetInt("weapon1"));
        Assert.False(Shown("Locked"));
        Run("click WeaponLabel2", "click BuyButton");
        Assert.True(Shown("NotEnoughCoinsDialog"));
        Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(0, PlayerPrefs.GetInt("weapon2"));
        Run("click OkButton");
        Assert.False(Shown("NotEnoughCoinsDialog"));
        // After Ok the shop still shows weapon 2, Hawk. Next moves to MK11, and two Previous
        // clicks pass Hawk and land on Dragonov, whose cost reads 0.
        Assert.True(Shown("Hawk"));
        Assert.True(ButtonOn("BackButton"));
        Run("click NextButton");
        Assert.True(Shown("MK11") && !Shown("Hawk"));
        Run("click PreviousButton", "click PreviousButton");
        Assert.True(Shown("Dragonov"));
        Assert.Equal("0", Get<TextMesh>("text_Cost").text);
    }

    [Fact]
    public void J11_GunPassPulses_OffersUnlockAll_BuyingAsksBillingUnpaid()
    {
        // After 20 waits the gun pass button's red channel must be below 0.9. Buying without
        // payment logs the unpaid purchase and leaves unlock_all at 0 and the button shown.
        Start("WeaponSelectionScene", null, "wait 20");
        Assert.True(Get<Renderer>("GunPassButton").material.color.r < 0.9f);
        Run("click GunPassButton");
        Assert.True(Shown("UnlockAll"));
        Run("click GunpassBuyButton");
        Assert.True(Logged("purchase unlock_all: unpaid"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlock_all"));
        Assert.True(Shown("GunPassButton"));
    }

    [Fact]
    public void J11_BuyAfterBrowsingSavesTheShownWeapon_AnOwnedOneIsNotChargedAgain()
    {
        // From 10000 coins, label 2 then Previous shows weapon 1; its 4500 cost leaves 5500, and
        // it becomes selectedWeapon. Repeating the clicks on the now owned weapon must charge
        // nothing, so both the pref and the text stay 5500.
        PlayerPrefs.SetInt("totalcash", 10000);
        Start("WeaponSelectionScene", null, "click WeaponLabel2", "click PreviousButton", "click BuyButton");
        Assert.Equal(5500, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedWeapon"));
        Run("click WeaponLabel2", "click PreviousButton", "click BuyButton");
        Assert.Equal(5500, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal("5500", Get<TextMesh>("text_total_cash").text);
    }

    // Rules the jobs rest on.

    [Fact]
    public void AdsRemoved_MenuAsksNoAdsAndHidesPurchaseButtons()
    {
        // Ads are marked removed in prefs before Start. Escape, No and Play then run with no log
        // line naming the ads class, and both purchase buttons are hidden.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        PlayerPrefs.SetInt("showAds", -1);
        Start("MainMenu", "Android", "key Escape", "click NoButton", "click PlayButton");
        Assert.True(Shown("LevelSelection"));
        Assert.False(GameConstants.isAdsEnabled);
        Assert.False(Logged("MoPubAds"));
        Assert.False(Shown("RemoveAdsButton"));
        Assert.False(Shown("RestoreButton"));
    }

    [Fact]
    public void FreeMode_LoadsGameInFreeModeAndHidesBanner()
    {
        // Free mode skips level selection, loads the Game scene directly and hides the banner.
        Start("MainMenu", null, "click ModeButton", "click FreeModeButton");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(GameMode.FreeMode, GameConstants.CurrentGameMode);
        Assert.True(Logged("banner hidden"));
    }

    [Fact]
    public void WeaponSceneBack_LoadsMainMenuNotTheMission()
    {
        // selectedLevel is preset so the test shows that Back ignores it and returns to MainMenu.
        PlayerPrefs.SetString("selectedLevel", "Level1");
        Start("WeaponSelectionScene", null, "click BackButton");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Select_SavesTheShownOwnedWeapon()
    {
        // weapon1 is owned beforehand, so Select saves it as selectedWeapon and swaps the Select
        // button for the Selected one.
        PlayerPrefs.SetInt("weapon1", 1);
        Start("WeaponSelectionScene", null, "click WeaponLabel1", "click SelectButton");
        Assert.Equal(1, PlayerPrefs.GetInt("selectedWeapon"));
        Assert.True(Obj("SelectedButton").activeSelf);
        Assert.False(Obj("SelectButton").activeSelf);
    }
}
