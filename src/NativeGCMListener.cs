/*
 * Keeps one push-notification listener alive across scenes, starts the NativeGCM plug-in with one
 * topic, and registers the device. On successful registration, it sends the registration id to a
 * server under vg_interstitial.houseadslink. Awake retains the object and creates the plug-in
 * instance before Start calls Init and RegisterDevice. OnEnable and OnDisable add and remove
 * handlers on the static NativeGCMAgent events in matching pairs. Apart from that report, the
 * handlers only log, and only while _debug is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class NativeGCMListener : MonoBehaviour
{
		/// <summary>
		/// Gates all the log output below; while true, incoming notification fields are logged too.
		/// </summary>
		private bool _debug = true;

		/// <summary>
		/// Static, so it outlives scene loads and every instance shares it; it is passed by
		/// reference so RetainGameObject can both read and set it.
		/// </summary>
		private static bool _instanceFound = false;

		/// <summary>
		/// Runs before Start, so the plug-in instance exists before Init and RegisterDevice are
		/// called.
		/// </summary>
		void Awake ()
		{	
				// This Game Object will be ever present, lets not destroy it when level (scene) is changed.
				NativeGCMAgent.RetainGameObject(ref _instanceFound, gameObject);
				
				// Make sure NativeGCM plug-in is initialized before you call any other plug-in methods.
				NativeGCM.Instance ();
		}
		 
		// Use this for initialization
		void Start ()
		{
				// The topic list holds the single id from vg_interstitial, which is also logged.
				string[] topics = {vg_interstitial.GAndroidPushNotId};
				Debug.Log("startup " + vg_interstitial.GAndroidPushNotId);
				NativeGCM.Instance ().Init (topics,true, vg_interstitial.houseadslink);
				
				// Make Device Registeration!
				NativeGCM.Instance ().RegisterDevice ();
		}
		
		/// <summary>
		/// The events are static, so each handler added here must be removed in OnDisable;
		/// otherwise the events keep calling a disabled or destroyed listener.
		/// </summary>
		void OnEnable ()
		{
				// Register to Events.
				NativeGCMAgent.OnDeviceRegistered += OnDeviceRegistered;
				NativeGCMAgent.OnFailedToRegisterDevice += OnFailedToRegisterDevice;
				NativeGCMAgent.OnDeviceUnregistered += OnDeviceUnregistered;
				NativeGCMAgent.OnFailedToUnregisterDevice += OnFailedToUnregisterDevice;
				NativeGCMAgent.OnMessageSentToCloud += OnMessageSentToCloud;
				NativeGCMAgent.OnFailedToSendMessageToCloud += OnFailedToSendMessageToCloud;
				NativeGCMAgent.OnDeviceRegistrationIdPosted += OnDeviceRegistrationIdPosted;
				NativeGCMAgent.OnFailedToPostDeviceRegistrationId += OnFailedToPostDeviceRegistrationId;
				NativeGCMAgent.OnNotificationReceived += OnNotificationReceived;
		}
		 
		void OnDisable ()
		{
				// Deregister to Events.
				NativeGCMAgent.OnDeviceRegistered -= OnDeviceRegistered;
				NativeGCMAgent.OnFailedToRegisterDevice -= OnFailedToRegisterDevice;
				NativeGCMAgent.OnDeviceUnregistered -= OnDeviceUnregistered;
				NativeGCMAgent.OnFailedToUnregisterDevice -= OnFailedToUnregisterDevice;
				NativeGCMAgent.OnMessageSentToCloud -= OnMessageSentToCloud;
				NativeGCMAgent.OnFailedToSendMessageToCloud -= OnFailedToSendMessageToCloud;
				NativeGCMAgent.OnDeviceRegistrationIdPosted -= OnDeviceRegistrationIdPosted;
				NativeGCMAgent.OnFailedToPostDeviceRegistrationId -= OnFailedToPostDeviceRegistrationId;
				NativeGCMAgent.OnNotificationReceived -= OnNotificationReceived;
		}
		 
		#region GCM_NotificationCallbacks

		void OnDeviceRegistered (string registrationId)
		{
			// The upload coroutine runs on this component and stops if the object is disabled or
			// destroyed before it finishes.
			StartCoroutine(savecodenow(registrationId));
				if (_debug) {
						Debug.Log (GetType () + "::OnDeviceRegistered fired. registrationId -> " + registrationId);
				}
		}
		private IEnumerator savecodenow(string code){
			// The registration id, the bundle id and the device's unique id go to the server as
			// query parameters; the yield waits for the request, and the response is not read.
			WWW www = new WWW(vg_interstitial.houseadslink + "/androidpush.php?savedevicecode=" + code + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
			yield return www;
			
		}

		void OnFailedToRegisterDevice (string err)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnFailedToRegisterDevice fired. Error -> " + err);
				}
		}

		void OnDeviceUnregistered ()
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnDeviceUnregistered fired.");
				}
		}

		void OnFailedToUnregisterDevice (string err)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnFailedToUnregisterDevice fired. Error -> " + err);
				}
		}

		void OnMessageSentToCloud (string msgId)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnMessageSentToCloud fired. msgId -> " + msgId);
				}
		}

		void OnFailedToSendMessageToCloud (string msgId, string err)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnFailedToSendMessageToCloud fired. msgId -> " + msgId + ", Error -> " + err);
				}	
		}

		void OnDeviceRegistrationIdPosted (string registrationId, string response)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnDeviceRegistrationIdPosted fired. registrationId -> " + registrationId + ", response -> " + response);
				}
		}

		void OnFailedToPostDeviceRegistrationId (string registrationId, string err)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnFailedToPostDeviceRegistrationId fired. registrationId -> " + registrationId + ", Error -> " + err);
				}		
		}

		/// <summary>
		/// Logs the field count, then each key and value pair whose value is not null.
		/// </summary>
		void OnNotificationReceived (Dictionary<string, string> notification)
		{
				if (_debug) {
						Debug.Log (GetType () + "::OnNotificationReceived fired. notification.fields -> " + notification.Count);
		
						// The keys are copied into a list so they can be walked by index.
						List<string> keys = new List<string> (notification.Keys);
		
						for (int i = 0; i < keys.Count; i++) {
								String key = keys [i];
								if (key != null) {
										String val = notification [key];
										if (val != null) {
												Debug.Log ("notification[\"" + key + "\"] -> " + val);
										}
								}
						}
				}
		}
		#endregion
}
