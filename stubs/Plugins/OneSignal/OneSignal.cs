// Stand-in of the OneSignal push SDK's OneSignal: the types the game's OneSignalPlatform names; no push service behind it.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal : MonoBehaviour {
	// Log levels of the SDK; the game names only the type.
	public enum LOG_LEVEL {
	}

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
