// Stand-in of the Flurry Analytics SDK's FlurryAgent: logs the events; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent {
	private static FlurryAgent _instance;

	public static FlurryAgent Instance {
		get {
			if (_instance == null) {
				_instance = new FlurryAgent();
			}
			return _instance;
		}
	}

	private bool _logEnabled;

	public void onStartSession(string apiKey) {
	}

	public void onEndSession() {
	}

	public void onPageView() {
	}

	public void setLogEnabled(bool enabled) {
		_logEnabled = enabled;
	}

	public void logEvent(string eventName) {
		logEvent(eventName, null);
	}

	public void logEvent(string eventName, Dictionary<string, string> parameters) {
		if (_logEnabled) {
			Debug.Log("FlurryAgent.logEvent: " + eventName + (parameters != null ? " (" + parameters.Count + " parameters)" : string.Empty));
		}
	}
}
