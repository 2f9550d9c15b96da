using UnityEngine;
using System;
using System.Collections.Generic;

public class NativeNotificationListener : MonoBehaviour
{
		public bool debug = true;

		private static bool _instanceFound = false;

		#region Unity_lifecycle_callbacks
		void Awake ()
		{	
				// This Game Object will be ever present, lets not destroy it when level (scene) is changed.
				NativeNotificationAgent.RetainGameObject(ref _instanceFound, gameObject);
		}

		void OnEnable ()
		{
				// Register to Events.
				NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
		}

		void OnDisable ()
		{
				// Deregister to Events.
				NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
		}
		#endregion

		#region NativeNotificationAgent_completion_callbacks
		private void OnNotificationClicked (Dictionary<string, string> notification)
		{
				// there 2 special keys that you can use with your notification,
				string action;
				notification.TryGetValue("action", out action);
				if(action == "opengame"){
					//if there is "action": "opengame" key, then this notification open other app if its installed
					Application.OpenURL("market://details?id=" + Uri.EscapeDataString(notification ["actioninfo"]));
				}
				else if(action == "openurl"){
					//if there is "action": "openurl" key, then this notification navigate to url specified in "actioninfo" key.
					string url = notification["actioninfo"];
					Uri uri;
					if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
						(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)) {
						Application.OpenURL(url);
					}
				}
		}
		#endregion // NativeNotificationAgent_completion_callbacks
}
