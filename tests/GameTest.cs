using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh engine and an empty PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		File.Delete(PlayerPrefs.path);
		Host.Reset();
	}

	public void Dispose() => Host.Reset();

	/// <summary>A component on a new object (under parent), its fields set before Awake, as a scene sets them.</summary>
	protected static T Make<T>(string name = null, Action<T> set = null, Component parent = null) where T : Component
	{
		T made = null;
		Host.Build(() =>
		{
			var go = new GameObject(name ?? typeof(T).Name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			made = go.AddComponent<T>();
			set?.Invoke(made);
		});
		return made;
	}

	/// <summary>Adds a component to an existing object, its fields set before Awake.</summary>
	protected static T Add<T>(Component on, Action<T> set = null) where T : Component
	{
		bool active = on.gameObject.activeSelf;
		on.gameObject.SetActive(false);
		var made = on.gameObject.AddComponent<T>();
		set?.Invoke(made);
		on.gameObject.SetActive(active);
		return made;
	}

	protected static void Run(float seconds) => Host.Run(seconds);
}
