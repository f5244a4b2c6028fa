using UnityEngine;

//SelectorUI : http://developer.android.com/reference/com/google/android/gms/games/Games.Requests.html#getSelectRequestsIntent(com.google.android.gms.common.api.GoogleApiClient, int, java.lang.String, int, java.lang.String)
public enum GP_GamesActivityResultCodes {

	/// <summary>
	/// RESULT_OK is -1 and RESULT_CANCELED 0, so an unset value reads as canceled.
	/// </summary>
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,

	// Result codes for the Game Services UI.
	RESULT_RECONNECT_REQUIRED = 10001,
	/// <summary>
	/// The Game Services codes sit far above RESULT_FIRST_USER = 1.
	/// </summary>
	RESULT_SIGN_IN_FAILED = 10002,

	// Unable to verify that the user and device are licensed for the app.
	RESULT_LICENSE_FAILED = 10003,

	// keys or application id is incorrect, or the SHA-1 fingerprint for the application
	// does not match an authorized key.  Used for the Snapshots UI when trying to upgrade
	// a conflict from a dev build to a release build.
	RESULT_APP_MISCONFIGURED = 10004,

	// the user has requested to leave, or is coming back from leaving
	// the room.
	RESULT_LEFT_ROOM = 10005,

	// if there is a network error while the request is being sent to the server.
	RESULT_NETWORK_FAILURE = 10006,

	// if there was an error with Send Request used with Requests.
	RESULT_SEND_REQUEST_FAILED = 10007,

	/// <summary>
	/// The last code. The block runs 10001 to 10008 with no gaps.
	/// </summary>
	RESULT_INVALID_ROOM = 10008
}
