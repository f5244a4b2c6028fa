// Stand-in of the Partytrack install-tracking SDK: start only records the app id; nothing is tracked.
using UnityEngine;

public static class Partytrack {
	public static int appId;

	public static void start(int appId, string appKey) {
		Partytrack.appId = appId;
		Debug.Log("Partytrack.start: " + appId);
	}
}
