// Stand-in of the Metaps Analytics SDK's MetapsAnalyticsScript: only its log switch; nothing is tracked.
using UnityEngine;

public class MetapsAnalyticsScript : MonoBehaviour {
	public static bool logEnabled;

	public static void SetLogEnabled(bool enabled) {
		logEnabled = enabled;
	}
}
