/*
 * Stand-ins for the ad plug-ins (AdMob for Android, Chartboost and the Unity Ads helper); no ad
 * network is reached. Whether each network has an ad to give comes from the settings ADMOB_AD,
 * CHARTBOOST_AD and UNITYADS_AD (1 or 0, default 1), and the reward of a Chartboost rewarded video
 * from CHARTBOOST_REWARD (default 50). Showing an ad prints it; its close, dismiss or complete
 * event comes only when the user closes it.
 */
using System;
using UnityEngine;

public static class AdMobAndroidManager
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialDismissingScreenEvent;

	internal static void Loaded(bool filled)
	{
		if (filled)
			interstitialReceivedAdEvent?.Invoke();
		else
			interstitialFailedToReceiveAdEvent?.Invoke("no fill");
	}

	internal static void Dismissed() => interstitialDismissingScreenEvent?.Invoke();

	internal static void Reset()
	{
		interstitialReceivedAdEvent = null;
		interstitialFailedToReceiveAdEvent = null;
		interstitialDismissingScreenEvent = null;
	}
}

public static class AdMobAndroid
{
	public static bool hasAd = Engine.Setting("ADMOB_AD", true);
	static bool loading, ready;

	/// <summary>Loads an interstitial; the result event comes in the next frame.</summary>
	public static void requestInterstital(string adUnitId)
	{
		if (loading || ready)
			return;
		loading = true;
		Engine.Later(() =>
		{
			loading = false;
			ready = hasAd;
			AdMobAndroidManager.Loaded(hasAd);
		});
	}

	public static bool isInterstitalReady() => ready;

	public static void displayInterstital()
	{
		if (!ready)
			return;
		ready = false;
		Engine.ShowAd("AdMob interstitial", AdMobAndroidManager.Dismissed);
	}

	internal static void Reset()
	{
		loading = ready = false;
		AdMobAndroidManager.Reset();
	}
}

public static class UnityAdsHelper
{
	public static bool hasAd = Engine.Setting("UNITYADS_AD", true);

	public static bool IsReady() => hasAd;

	/// <summary>Shows a video; handleFinished runs when the user closes it.</summary>
	public static void ShowAd(string zone, Action handleFinished) => Engine.ShowAd("Unity Ads video " + zone, handleFinished);
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string location;

		CBLocation(string location) => this.location = location;

		public override string ToString() => location;
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		internal static void Closed(CBLocation location) => didCloseInterstitial?.Invoke(location);

		internal static void Completed(CBLocation location, int reward) => didCompleteRewardedVideo?.Invoke(location, reward);

		internal static void Reset()
		{
			didCloseInterstitial = null;
			didCompleteRewardedVideo = null;
		}
	}

	public static class CBExternal
	{
		public static bool hasAd = Engine.Setting("CHARTBOOST_AD", true);
		public static int reward = Engine.Setting("CHARTBOOST_REWARD", 50);
		static bool interstitial, video;

		public static void cacheInterstitial(CBLocation location) => interstitial = hasAd;

		public static bool hasInterstitial(CBLocation location) => interstitial;

		public static void showInterstitial(CBLocation location)
		{
			interstitial = false;
			Engine.ShowAd("Chartboost interstitial at " + location, () => Chartboost.Closed(location));
		}

		public static void cacheRewardedVideo(CBLocation location) => video = hasAd;

		public static bool hasRewardedVideo(CBLocation location) => video;

		public static void showRewardedVideo(CBLocation location)
		{
			video = false;
			Engine.ShowAd("Chartboost rewarded video at " + location, () => Chartboost.Completed(location, reward));
		}

		internal static void Reset()
		{
			interstitial = video = false;
			Chartboost.Reset();
		}
	}
}
