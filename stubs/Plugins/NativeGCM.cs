// Stand-in for the push plug-ins (NativeGCM, NativeGCMAgent, NativeNotificationAgent): registration answers a moment later; the host delivers clicks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeGCM
{
	static NativeGCM instance;

	static NativeGCM() { Host.OnReset += () => instance = null; }

	public static NativeGCM Instance()
	{
		if (instance == null) instance = new NativeGCM();
		return instance;
	}

	public string[] Topics { get; private set; }
	public string ServerUrl { get; private set; }
	public string RegistrationId { get; private set; }

	public void Init(string[] topics, bool showNotifications, string serverUrl)
	{
		Topics = topics;
		ServerUrl = serverUrl;
	}

	/// <summary>Registers the device: a generated registration id reaches OnDeviceRegistered a moment later.</summary>
	public void RegisterDevice()
	{
		// Registration always succeeds here, after Delay of unscaled time, with an id made up
		// locally and reused on later calls. The real plug-in gets its id from the push service
		// and can report failure through OnFailedToRegisterDevice.
		PluginTimer.Later(() => {
			if (RegistrationId == null) RegistrationId = "gcm-" + Guid.NewGuid().ToString("N");
			NativeGCMAgent.DeviceRegistered(RegistrationId);
		});
	}
}

public static class NativeGCMAgent
{
	public static event Action<string> OnDeviceRegistered;
	public static event Action<string> OnFailedToRegisterDevice;
	public static event Action OnDeviceUnregistered;
	public static event Action<string> OnFailedToUnregisterDevice;
	public static event Action<string> OnMessageSentToCloud;
	public static event Action<string, string> OnFailedToSendMessageToCloud;
	public static event Action<string, string> OnDeviceRegistrationIdPosted;
	public static event Action<string, string> OnFailedToPostDeviceRegistrationId;
	public static event Action<Dictionary<string, string>> OnNotificationReceived;

	static GameObject kept;

	static NativeGCMAgent()
	{
		Host.OnReset += () => {
			OnDeviceRegistered = null; OnFailedToRegisterDevice = null; OnDeviceUnregistered = null;
			OnFailedToUnregisterDevice = null; OnMessageSentToCloud = null; OnFailedToSendMessageToCloud = null;
			OnDeviceRegistrationIdPosted = null; OnFailedToPostDeviceRegistrationId = null; OnNotificationReceived = null;
			kept = null;
		};
	}

	internal static void DeviceRegistered(string id) { if (OnDeviceRegistered != null) OnDeviceRegistered(id); }

	public static void RetainGameObject(ref bool isObjectRetained, GameObject gameObject)
	{
		Retainer.Retain(ref kept, ref isObjectRetained, gameObject);
	}
}

public static class NativeNotificationAgent
{
	public static event Action<Dictionary<string, string>> OnNotificationClicked;

	static GameObject kept;

	static NativeNotificationAgent() { Host.OnReset += () => { OnNotificationClicked = null; kept = null; }; }

	public static void RetainGameObject(ref bool isObjectRetained, GameObject gameObject)
	{
		Retainer.Retain(ref kept, ref isObjectRetained, gameObject);
	}

	/// <summary>Host API: the player clicked a notification with these fields (e.g. "action", "actioninfo").</summary>
	public static void ClickNotification(Dictionary<string, string> notification)
	{
		if (OnNotificationClicked != null) OnNotificationClicked(notification);
	}
}
