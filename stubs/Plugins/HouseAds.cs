// Stand-in for the house-ads plug-in (vg_interstitial): its settings, and a banner that only records that it was shown.
using System;
using UnityEngine;

public class vg_interstitial : MonoBehaviour
{
	/// <summary>The push topic the game subscribes to.</summary>
	public static string GAndroidPushNotId = "allusers";
	/// <summary>The house-ads server's address: env var HOUSEADS_URL, default this machine.</summary>
	public static string houseadslink = Environment.GetEnvironmentVariable("HOUSEADS_URL") ?? "http://127.0.0.1:8080";

	public static string GBundleId { get { return Application.bundleIdentifier; } }

	public bool BannerShown { get; private set; }

	public void ShowBanner()
	{
		BannerShown = true;
		Debug.Log("House ad: showing banner from " + houseadslink);
	}
}
