// Stand-in of the Metaps Analytics SDK's MetapsAnalyticsScript: nothing is tracked.
using UnityEngine;

public class MetapsAnalyticsScript : MonoBehaviour {
	public static void SetLogEnabled(bool enabled) {
	}
}
