/*
 * Declares shared enums for plus-button layout, social providers, event stages, result codes,
 * camera image formats and dialog results, along with FenvirioSDKInterface. That interface is the
 * set of callbacks an implementer receives for auth, login, banners, web views, payment and push.
 * Most enum members carry explicit numbers, so casting to and from int gives fixed values.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////
//Annotations option
////////////////////////////////////////////////////////////////////////////////

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}
////////////////////////////////////////////////////////////////////////////////
//Google Plus button size option
////////////////////////////////////////////////////////////////////////////////

public enum AN_PlusBtnSize {
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	/// <summary>
	/// No explicit value, so it takes the next number after SIZE_TALL, which is 3.
	/// </summary>
	SIZE_STANDARD
}


public enum AN_SoomlaSocialProvider {
	/// <summary>
	/// Numbering starts at 1, so default(AN_SoomlaSocialProvider), which is 0, matches no member.
	/// </summary>
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3, 
	INSTAGRAM = 4
}

//-------------------------------------
// Soomla Enums

public enum AN_SoomlaEventType {
	/// <summary>
	/// This also starts at 1, so a zero value names no stage.
	/// </summary>
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4 
}


public interface FenvirioSDKInterface {
    void onUnityPause(string val);
    void onChangeLanguageSuccess ();
    void onRequestPermissionsResult (int requestCode, bool permissionGranted);
    void onAuthInitSuccess (bool guest, bool fenvirio);
    void onInitAuthFailed ();
    /// <summary>
    /// onReboot below takes the same three arguments as a login.
    /// </summary>
    void onLoginSuccess (string sessionToken, string extendToken, int userType);
    void onReboot (string sessionToken, string extendToken, int userType);
    void onLogoutSuccess ();
    void onFailure (string resultCode);
    void closeFullBannerUser (string bannerType);
    void closeFullBannerNothing (string bannerType);
    void onAgreementClosed ();
    void onWebViewClosed ();
    void onMoveInGame (string promotionLink);
    void onFloatingSuccess ();
    void onFloatingFailure ();
    void exitApplication ();
    void onExitPopupDismissed ();
    void onPaySuccess (string payInfo);
    void onPayFailed (string error);
    void onPushSuccess (string pushToken, bool isGetPush);
    void onPushReceived (string data);
}

public enum AdroidActivityResultCodes {
	/// <summary>
	/// These are the same numbers as Android's Activity result codes: OK is -1, not 1.
	/// </summary>
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}

public enum AndroidCameraImageFormat {
	JPG,
	PNG
}

public enum AndroidDialogResult {
	/// <summary>
	/// Values 0 to 4 match IOSDialogResult; CLOSED = 5 exists only here.
	/// </summary>
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}
