// Stand-in for the ad-mediation plug-in (AdsHandler, AdType): networks taken in turn; answers come in unscaled time.
using System;
using UnityEngine;

public enum AdType { None, AdMob, UnityAds, Chartboost }

public class AdsHandler
{
	static AdsHandler instance;

	static AdsHandler() { Host.OnReset += () => instance = null; }

	public static AdsHandler Instance
	{
		get {
			if (instance == null) instance = new AdsHandler();
			return instance;
		}
	}

	/// <summary>The networks LoadAd takes in turn (a host setting). Chartboost shows an ad that reports nothing back.</summary>
	public AdType[] Networks = { AdType.AdMob, AdType.UnityAds, AdType.Chartboost };
	/// <summary>Host setting: Unity Ads and rewarded videos fail (handleFailed / not watched) instead of finishing.</summary>
	public bool VideoFails;

	/// <summary>Unity Ads side: called when its ad was closed, or failed.</summary>
	public Action onContinue;
	public Action handleFailed;

	int next;

	/// <summary>Shows an interstitial from the next network in turn and says which one it was.</summary>
	public AdType LoadAd()
	{
		AdType type = Networks[next++ % Networks.Length];
		Debug.Log("AdsHandler: showing " + type + " ad");
		if (type == AdType.AdMob) {
			AdmobAd.Instance().LoadInterstitialAd(true);
		} else if (type == AdType.UnityAds) {
			PluginTimer.Later(() => {
				Action done = VideoFails ? handleFailed : onContinue;
				if (done != null) done();
			});
		}
		return type;
	}

	/// <summary>Plays a rewarded video; onFinished(true) once it was watched to the end.</summary>
	public void ShowRewardedVideo(Action<bool> onFinished)
	{
		Debug.Log("AdsHandler: playing rewarded video");
		PluginTimer.Later(() => {
			if (onFinished != null) onFinished(!VideoFails);
		});
	}
}
