// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): interstitials answer on later frames of unscaled time, banners only record state.
using System;
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { BANNER, SMART_BANNER }
	public enum AdLayout { TOP, BOTTOM }

	static AdmobAd instance;

	static AdmobAd() { Host.OnReset += () => instance = null; }

	public static AdmobAd Instance()
	{
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public bool Enabled { get; private set; } = true;
	public bool InterstitialLoaded { get; private set; }
	public bool InterstitialShowing { get; private set; }
	public int InterstitialsShown { get; private set; }
	public bool BannerVisible { get; private set; }

	public void Init(string adUnitId) { }
	public void EnableAd() { Enabled = true; }
	public void DisableAd() { Enabled = false; }

	/// <summary>Requests an interstitial: received (and shown, if show) a moment later, or failed while ads are disabled.</summary>
	public void LoadInterstitialAd(bool show = true)
	{
		PluginTimer.Later(() => {
			if (!Enabled) {
				Debug.Log("AdMob: interstitial request failed (ads disabled)");
				AdmobAdAgent.FailInterstitial("Ads are disabled");
				return;
			}
			InterstitialLoaded = true;
			Debug.Log("AdMob: interstitial received");
			AdmobAdAgent.ReceiveInterstitial();
			if (show) ShowInterstitialAd();
		});
	}

	/// <summary>Shows the loaded interstitial, which the user dismisses a moment later; without one, nothing happens.</summary>
	public void ShowInterstitialAd()
	{
		if (!InterstitialLoaded || InterstitialShowing) {
			Debug.Log("AdMob: no interstitial ready to show");
			return;
		}
		InterstitialLoaded = false;
		InterstitialShowing = true;
		InterstitialsShown++;
		Debug.Log("AdMob: showing interstitial");
		PluginTimer.Later(() => {
			InterstitialShowing = false;
			AdmobAdAgent.DismissInterstitial();
		});
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout)
	{
		BannerVisible = true;
	}

	public void HideBannerAd() { BannerVisible = false; }
}

public static class AdmobAdAgent
{
	public static event Action OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action<string> OnFailedToReceiveAd;
	public static event Action OnDismissScreen;

	static GameObject kept;

	internal static void ReceiveInterstitial() { if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial(); }
	internal static void FailInterstitial(string error) { if (OnFailedToReceiveAdInterstitial != null) OnFailedToReceiveAdInterstitial(error); }
	internal static void DismissInterstitial() { if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial(); }

	static AdmobAdAgent() { Host.OnReset += () => { OnReceiveAdInterstitial = null; OnFailedToReceiveAdInterstitial = null; OnDismissScreenInterstitial = null; OnFailedToReceiveAd = null; OnDismissScreen = null; kept = null; }; }

	/// <summary>Keeps the first object across scenes and destroys later ones; children are kept with it.</summary>
	public static void RetainGameObject(ref bool isObjectRetained, GameObject gameObject, GameObject[] children = null)
	{
		Retainer.Retain(ref kept, ref isObjectRetained, gameObject);
		if (kept == gameObject && children != null) foreach (var c in children) if (c != null) UnityEngine.Object.DontDestroyOnLoad(c);
	}
}
