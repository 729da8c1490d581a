// Stand-in for the OneSignal push service: a plain stand-in that keeps the notification handler and
// the tags. Receive is the push server's part: the example delivers notifications through it.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived handler;
	public static readonly Dictionary<string, string> tags = new Dictionary<string, string> ();

	public static void Init (string appId, string googleProjectNumber, NotificationReceived notificationReceived) => handler = notificationReceived;
	public static void EnableVibrate (bool enable) { }
	public static void EnableInAppAlertNotification (bool enable) { }

	public static void SendTag (string key, string value)
	{
		tags [key] = value;
		Debug.Log ("push tag " + key + "=" + value);
	}

	public static void Receive (string message, Dictionary<string, object> additionalData, bool isActive) => Runtime.Raise (handler, message, additionalData, isActive);
}
