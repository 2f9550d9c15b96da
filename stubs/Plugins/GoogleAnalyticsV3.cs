// Stand-in for the Google Analytics v3 plug-in (GoogleAnalyticsV3): hits are printed and kept for the host.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	/// <summary>Every hit sent, as "category/action/label/value" (host API).</summary>
	public static readonly List<string> Hits = new List<string>();

	static GoogleAnalyticsV3() { Host.OnReset += () => Hits.Clear(); }

	void Awake() { instance = this; }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string hit = eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value;
		Hits.Add(hit);
		Debug.Log("Analytics: " + hit);
	}
}
