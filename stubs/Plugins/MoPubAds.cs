// Stand-in for the MoPub ad network plug-in: no network here, each call prints what the network would do.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public const string _RemoveAdPrefs = "removeads";
	public const string _bannerAdUnitId = "banner-ad-unit";
	public const string _interstitialOnStartId = "interstitial-on-start";
	public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";

	static readonly HashSet<string> loaded = new HashSet<string>();

	public static void initBanner(string adUnitId, MoPubAdPosition position)
	{
		Engine.Print("MoPubAds: banner " + adUnitId + " shown at " + position);
	}

	public static void loadAd(string adUnitId)
	{
		loaded.Add(adUnitId);
		Engine.Print("MoPubAds: interstitial " + adUnitId + " loaded");
	}

	/// <summary>
	/// Shown units stay loaded here; a real interstitial has to be loaded again before it can show
	/// again.
	/// </summary>
	public static void showAd(string adUnitId)
	{
		Engine.Print("MoPubAds: interstitial " + adUnitId + (loaded.Contains(adUnitId) ? " shown" : " asked for, none loaded"));
	}

	public static void hideBanner()
	{
		Engine.Print("MoPubAds: banner hidden");
	}
}
