/*
 * Declares the per-platform push operations an implementation must supply: log levels,
 * registration, tag writes, reads and deletes, pause handling, id lookup and dispatch of received
 * notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OneSignalPush.MiniJSON;

public interface OneSignalPlatform {
	void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
	void RegisterForPushNotifications();
	void SendTag(string tagName, string tagValue);
	void SendTags(IDictionary<string, string> tags);
	/// <summary>
	/// Returns void, so tags cannot come back from this call.
	/// </summary>
	void GetTags();
	void DeleteTag(string key);
	void DeleteTags(IList<string> keys);
	void OnApplicationPause(bool paused);
	void IdsAvailable();
	void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
