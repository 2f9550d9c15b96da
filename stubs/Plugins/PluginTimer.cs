// Stand-in helper for the vendor plug-ins (no product of its own): their native side answers later, in unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Hidden DontDestroyOnLoad driver running the plug-ins' delayed answers on later frames of unscaled time.</summary>
internal sealed class PluginTimer : MonoBehaviour
{
	/// <summary>Seconds of unscaled time a plug-in takes to answer (ad received, ad dismissed, device registered).</summary>
	internal const float Delay = 0.5f;

	static PluginTimer driver;
	static float clock;
	static readonly List<(float at, int frame, Action act)> queue = new List<(float, int, Action)>();

	static PluginTimer() { Host.OnReset += () => { queue.Clear(); driver = null; clock = 0f; }; }

	internal static void Later(Action act, float delay = Delay)
	{
		if (driver == null || driver.gameObject == null) {
			var go = new GameObject("[Plugins]");
			DontDestroyOnLoad(go);
			driver = go.AddComponent<PluginTimer>();
		}
		queue.Add((clock + delay, Time.frameCount, act));
	}

	void Update()
	{
		if (this != driver) return;
		clock += Time.unscaledDeltaTime;
		foreach (var item in queue.ToArray()) {
			if (item.at > clock || item.frame >= Time.frameCount || !queue.Remove(item)) continue;
			item.act();
		}
	}
}

/// <summary>The agents' RetainGameObject: the first object is kept across scenes, later ones are destroyed.</summary>
internal static class Retainer
{
	internal static void Retain(ref GameObject kept, ref bool found, GameObject go)
	{
		if (kept != null && kept != go) {
			UnityEngine.Object.Destroy(go);
			return;
		}
		found = true;
		kept = go;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}
}
