/*
 * Keeps game-wide state in static fields shared across scenes: round flags, coin and cash
 * counters, level, mode and ad settings. Reset clears round state, and DisableAds saves the ad
 * choice to PlayerPrefs.
 */
using UnityEngine;

public static class GameConstants
{
    public static bool isGameOver;

    public static bool isGamePaused;

    public static bool isMissionFailed;

    public static bool isCrashed;

    public static bool isShowingObjective;

    public static int totalCoins;

    public static int mm;

    public static int totalCash;

    public static int levelNo;

    public static bool purchasingWeapon;

    public static bool isAdsEnabled = true;

    public static GameMode CurrentGameMode;

    public static int ss;

    public static int totalLevels;

    /// <summary>
    /// Returns true only when both PlayerPrefs keys hold 1; an unset key reads as 0, so the result
    /// is false.
    /// </summary>
    public static bool isRestoreButtonDisabled()
    {
        if (PlayerPrefs.GetInt("removeads") == 1 && PlayerPrefs.GetInt("unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public static void DisableAds()
    {
        // The -1 is saved to disk first, so the choice survives a restart; then the in-memory flag
        // is cleared.
        PlayerPrefs.SetInt("showAds", -1);
        PlayerPrefs.Save();
        GameConstants.isAdsEnabled = false;
        MoPubAds.hideBanner();
    }

    /// <summary>
    /// Only round flags and coins are cleared; totalCash, levelNo and CurrentGameMode keep their
    /// values.
    /// </summary>
    public static void Reset()
    {
        GameConstants.isGameOver = false;
        GameConstants.isCrashed = false;
        GameConstants.isGamePaused = false;
        GameConstants.isMissionFailed = false;
        GameConstants.totalCoins = 0;
    }

    static GameConstants()
    {
        GameConstants.CurrentGameMode = GameMode.CareerMode;
        GameConstants.ss = 20;
        GameConstants.totalLevels = 12;
    }
}
