/*
 * Receives Fenvirio SDK callbacks and turns them into game state and calls. Login results set the
 * static login flag, session token and login type, and go on to the login scene manager when it
 * exists. Payment results go straight to the billing manager, and promotion codes open in-game
 * menus by message. The static helpers work the other way and ask the SDK to show a full banner or
 * the notice page. On Android a banner sets a flag and blocks input until one of the two close
 * callbacks clears it, and each close then tries the one-time notice page. All state is static, so
 * every instance shares it.
 */
using UnityEngine;


using Fenvirio;

using CodeStage.AntiCheat.ObscuredTypes;


public class P3FenvirioSDKListener : MonoBehaviour, FenvirioSDKInterface {

	/// <summary>
	/// Stays unset until onPushSuccess stores the token.
	/// </summary>
	public static ObscuredString pushToken;

	/// <summary>
	/// Stays 0 until a login or reboot callback reports user type 1 to 4; any other type keeps the
	/// previous value.
	/// </summary>
	public static ObscuredInt LoginType = 0;
	/// <summary>
	/// Set by the login and reboot callbacks and cleared by logout; onAuthInitSuccess reads it to
	/// choose between auto login and the first-login path.
	/// </summary>
	public static ObscuredBool IsLogin = false;
	public static ObscuredString sessionToken = string.Empty;
	
	public static ObscuredBool isGuest = false;
	public static ObscuredBool isFenvirio = false;

	/// <summary>
	/// Becomes true only on Android, from showing a full banner until a close callback. On other
	/// platforms it stays false, so the banner and notice guards never skip there.
	/// </summary>
	static bool _isFullBanner = false;
	/// <summary>
	/// These once-only latches are only ever set to true, so the notice page and the banner each
	/// show at most once per run.
	/// </summary>
	static bool _NoticeShowOnce = false;
	static bool _BannerShowOnce = false;

	public void onUnityPause(string result) {

		Debug.Log ("P3FenvirioSDKListener : onUnityPause()");
		Debug.Log ("result : " + result.ToString());
	}

	public void onChangeLanguageSuccess() {

		Debug.Log ("P3FenvirioSDKListener : onChangeLanguageSuccess");
	}
	
	public void onRequestPermissionsResult(int requestCode, bool permissionGranted)
	{
		Debug.Log (string.Format("P3FenvirioSDKListener : onRequestPermissionsResult. requestCode:{0}, permissionGranted:{1}", requestCode, permissionGranted));
	}

	public void onAuthInitSuccess(bool guest, bool fenvirio) {
		
		Debug.Log ("P3FenvirioSDKListener : onAuthInitSuccess");
		Debug.Log ("guest : " + guest);
		Debug.Log ("fenvirio : " + fenvirio);

		isGuest = guest;
		isFenvirio = fenvirio;

		// Already logged in, for example after onReboot set IsLogin and called initAuth. In the
		// login scene it reruns the SDK auto login; anywhere else it sends an account change
		// request through the global event manager.
		if(IsLogin) {
			Debug.Log ("P3FenvirioSDKListener.IsLogin. LoginType : " + LoginType);
			if(P3GlobalDatas.scriptLoginSceneMgr != null) {
				FenvirioSDK.Auth.checkAutoLogin();
			} else {
				P3GlobalEventMgr.Instance.NSend_ReqAccountChange();
			}
		} else {

			// First init: the login scene decides what to show from the guest and fenvirio flags,
			// and outside that scene nothing happens.
			if(P3GlobalDatas.scriptLoginSceneMgr != null) {
				P3GlobalDatas.scriptLoginSceneMgr.onFenvirioInitAuthSuccess(isGuest, isFenvirio);
			}
		}
	}
	
	public void onInitAuthFailed() {
		
		Debug.Log ("P3FenvirioSDKListener : onInitAuthFailed");
		
		if(P3GlobalDatas.scriptLoginSceneMgr != null) {
			P3GlobalDatas.scriptLoginSceneMgr.onFenvirioInitAuthFailed("AuthInitFail");
		}
	}

	public void onLoginSuccess(string sessionToken, string extendToken, int userType) {

		Debug.Log ("P3FenvirioSDKListener : onLoginSuccess");
		
		IsLogin = true;

		Debug.Log ("userType : " + userType);

		// The parameter hides the static field of the same name, so the class name is needed to
		// store it.
		P3FenvirioSDKListener.sessionToken = sessionToken;
		
		// Only types 1 to 4 are copied; userType 5, for example, leaves LoginType at whatever it
		// held before.
		if(userType == 1) {

			LoginType = 1;
			
		} else if(userType == 2) {
			
			LoginType = 2;
			
		} else if(userType == 3) {
			
			LoginType = 3;

		} else if(userType == 4) {
			LoginType = 4;
		}

		if(P3GlobalDatas.scriptLoginSceneMgr != null) {
			P3GlobalDatas.scriptLoginSceneMgr.onFenvirioLoginSuccess(sessionToken);
		}
	}
	
	public void onReboot(string sessionToken, string extendToken, int userType) {
		
		Debug.Log ("ActoziOSListener : onReboot");
		
		Debug.Log("userType : " + userType);
		
		IsLogin = true;

		P3FenvirioSDKListener.sessionToken = sessionToken;
		
		if(userType == 1) {
			LoginType = 1;
		} else if(userType == 2) {
			
			LoginType = 2;
			
		} else if(userType == 3) {
			
			LoginType = 3;

		} else if(userType == 4) {
			LoginType = 4;
		}

		// Restarts auth with IsLogin already true, so the next onAuthInitSuccess takes the
		// logged-in branch.
		FenvirioSDK.Auth.initAuth();
	}
	
	public void onLogoutSuccess() {
		
		Debug.Log ("P3FenvirioSDKListener : onLogoutSuccess");
		
		IsLogin = false;

		// Clears the SDK user info with empty strings and zeros, the reverse of SetUserInfo.
		FenvirioSDK.Core.setUserInfo(string.Empty, string.Empty, 0, 0, string.Empty);
		
		if(P3GlobalDatas.scriptLoginSceneMgr != null) {
			P3GlobalDatas.scriptLoginSceneMgr.bAutoLoginRunning = false;
		}
	}

	public void onFailure(string resultCode) {
		
		Debug.Log ("P3FenvirioSDKListener : onFailure");
		Debug.Log ("resultCode : " + resultCode);

		// Any failure ends a running auto login, even when the code is not numeric.
		if(P3GlobalDatas.scriptLoginSceneMgr != null) {
			P3GlobalDatas.scriptLoginSceneMgr.bAutoLoginRunning = false;
		}

		int iResultCode = 0;
		// Only codes 0 and 1 reach the login scene; 2 to 4, other numbers and non-numeric text end
		// here after logging.
		if(int.TryParse(resultCode, out iResultCode))
		{
			switch(iResultCode)
			{
			case 0:
			case 1: 
				if(P3GlobalDatas.scriptLoginSceneMgr != null) {
					P3GlobalDatas.scriptLoginSceneMgr.onFenvirioFailure(iResultCode);
				}
				break;
			case 2:
			case 3:
			case 4:
				break;
			}
		}
	}

	public void closeFullBannerUser(string bannerType) {
		
		Debug.Log ("P3FenvirioSDKListener : closeFullBannerUser");
		Debug.Log ("bannerType : " + bannerType);
		// On Android this undoes what ShowFullBannerByUnity set. It then tries the one-time notice
		// page, which the banner flag no longer blocks.
		if(Application.platform == RuntimePlatform.Android) {
			_isFullBanner = false;

			BlockInput(false);
		}

		NewsNoticePageByUnityShowOnce();
	}

	public void closeFullBannerNothing(string bannerType) {
		
		Debug.Log ("P3FenvirioSDKListener : closeFullBannerNothing");
		Debug.Log ("bannerType : " + bannerType);
		
		// Both close paths must clear the flag, or input stays blocked and NewsNoticePageByUnity
		// keeps returning early.
		if(Application.platform == RuntimePlatform.Android) {
			_isFullBanner = false;

			BlockInput(false);
		}

		NewsNoticePageByUnityShowOnce();
	}

	public void onAgreementClosed() {
		
		Debug.Log ("P3FenvirioSDKListener : onAgreementClosed");
		
		if(P3GlobalDatas.scriptLoginSceneMgr != null) {
			P3GlobalDatas.scriptLoginSceneMgr.onClosedAgreement();
		}
	}
	
	public void onWebViewClosed() {
		
		Debug.Log ("P3FenvirioSDKListener : onWebViewClosed");
	}
	
	public void onMoveInGame(string promotionLink) {
		
		Debug.Log ("P3FenvirioSDKListener : onMoveInGame");
		
		Debug.Log ("promotionLink : " + promotionLink);

		int iPromotionCode = 0;
		// Non-numeric links only log in the else branch. Each handled code sends a named message
		// with DontRequireReceiver, so a missing handler raises no error.
		if(int.TryParse(promotionLink, out iPromotionCode))
		{
			switch(iPromotionCode)
			{
			case 1: // 패키지 상품
				if(P3GlobalDatas.scriptMainSceneMgr != null) {
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Shop", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 2: // 잼 구매
				if(P3GlobalDatas.scriptUIMainTopInfoMgr != null) {
					P3GlobalDatas.scriptUIMainTopInfoMgr.SendMessage("OnClicked_ShopJewel", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 3: // 친구 메뉴로 가기(이웃, 외부친구 탭으로 가고싶지만 플로팅 메뉴로 가능한 팝업이 현재 이벤트팝업만 해당되기 때문에 이웃, 외부친구 선택은 하지 않음)
				if(P3GlobalDatas.scriptMainSceneMgr != null) {
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Friend", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 4: // 편지함 메뉴로 가기
				if(P3GlobalDatas.scriptMainSceneMgr != null) {
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_LetterBox", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 5: // 설정 메뉴로 가기
				if(P3GlobalDatas.scriptMainSceneMgr != null) {
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Option", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 6: // 스킬 메뉴로 가기
				if(P3GlobalDatas.scriptMainSceneMgr != null) {
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_UserSkill", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 7: // Not Used(웹뷰 + 인게임으로 구성되었가 인게임은 이미 처리되었습니다)
			case 8: // Not Used(url 그대로 사용)
			case 9: // Not Used(웹뷰 + 인게임으로 구성되었가 인게임은 이미 처리되었습니다)
			// Codes 7 to 9 take the same path as unknown numbers and only log an error.
			default:
				Debug.LogError ("@@@ onMoveInGame. iPromotionCode : " + iPromotionCode);
				break;
			}
		}
		else
		{
			Debug.LogError ("@@@ onMoveInGame. iPromotionCode : " + promotionLink);
		}
	}
	
	public void onFloatingSuccess() {
		
		Debug.Log ("P3FenvirioSDKListener : onFloatingSuccess");
		if(P3GlobalDatas.scriptMainSceneMgr != null) {
			FenvirioSDK.InGameSP.showFloatingMenu();
		}
	}
	
	public void onFloatingFailure() {

		Debug.Log ("P3FenvirioSDKListener : onFloatingFailure");
	}
	
	public void exitApplication() {
		
		Debug.Log ("P3FenvirioSDKListener : exitApplication");

		Application.Quit();
	}
	
	public void onExitPopupDismissed() {
		
		Debug.Log ("P3FenvirioSDKListener : onExitPopupDismissed");
	}

	public void onPaySuccess(string payInfo) {
		
		Debug.Log ("P3FenvirioSDKListener : onPaySuccess");
		Debug.Log ("payInfo : " + payInfo);
		// The payload is passed on unparsed; the billing manager reads it.
		P3InAppBillingMgr.Instance.onPaySuccess(payInfo);
	}
	
	public void onPayFailed(string error) {
		
		Debug.Log ("P3FenvirioSDKListener : onPayFailed");
		Debug.Log ("error : " + error);
		P3InAppBillingMgr.Instance.onPayFailed(error);
	}

	public void onPushSuccess(string pushToken, bool isGetPush) {
		
		Debug.Log ("P3FenvirioSDKListener : onPushSuccess");
		Debug.Log ("pushToken : " + pushToken);
		Debug.Log ("isGetPush : " + isGetPush);

		// Only the token is kept; isGetPush is just logged.
		P3FenvirioSDKListener.pushToken = pushToken;
	}
	
	public void onPushReceived(string data) {
		
		Debug.Log ("P3FenvirioSDKListener : onPushReceive");
		Debug.Log ("data : " + data);
	}

	public static void SetUserInfo(string userNo) {

		Debug.Log ("FenvirioIGSP.SetUserInfo : " + userNo);
		// The user number fills all three string fields, and both numeric fields are 1. Push
		// registration and the exit popup info request follow.
		FenvirioSDK.Core.setUserInfo(userNo, userNo, 1, 1, userNo);

		FenvirioSDK.Push.registerGCM (P3SDKInitMgr.GOOGLE_APP_ID);
		FenvirioSDK.InGameSP.requestExitPopupInfo ();
	}
	
	public static void ProcChangeLanguage() {

		Debug.Log ("FenvirioIGSP.ProcChangeLanguage");
	}

	public static bool IsFullBanner()
	{
		return _isFullBanner;
	}

	static void BlockInput(bool bBlock)
	{
		Debug.Log ("FenvirioIGSP.BlockInput : " + bBlock);
		PanelBorderMgr.Instance.BlockInput(bBlock);
	}
		
	public static void ShowFullBannerByUnity()
	{
		Debug.Log ("FenvirioIGSP.[ShowFullBannerByUnity]");
		// An open banner, which can only happen on Android, makes this a no-op. On Android the
		// flag and input block are set after the show call and cleared by the close callbacks.
		if( P3FenvirioSDKListener.IsFullBanner() )
		{
			return;
		}

		FenvirioSDK.InGameSP.showFullBanner("F");

		if(Application.platform == RuntimePlatform.Android) {
			_isFullBanner = true;
			BlockInput(true);
		}
	}

	public static bool ShowFullBannerByUnityShowOnce()
	{
		// The latch is set even if ShowFullBannerByUnity returned early because a banner was open,
		// so that attempt still uses the single show. A true result means the call was made, not
		// that a banner appeared.
		if(_BannerShowOnce)
			return false;

		Debug.Log ("FenvirioIGSP.[ShowFullBannerByUnityShowOnce]");
		ShowFullBannerByUnity();
		_BannerShowOnce = true;

		return true;
	}

	public static void NewsNoticePageByUnity()
	{
		Debug.Log ("FenvirioIGSP.[NewsNoticePageByUnity]");
		// Skipped while a full banner is up on Android, so the notice never opens over the banner.
		if( P3FenvirioSDKListener.IsFullBanner() )
		{
			return;
		}

		FenvirioSDK.InGameSP.showNoticeWebView ();
	}

	public static bool NewsNoticePageByUnityShowOnce()
	{
		// A call skipped because a banner is open still sets the latch. The close callbacks clear
		// the banner flag before calling this, so that path does open the page if it has not shown
		// yet.
		if(_NoticeShowOnce)
			return false;

		Debug.Log ("FenvirioIGSP.[NewsNoticePageByUnityShowOnce]");
		NewsNoticePageByUnity();
		_NoticeShowOnce = true;

		return true;
	}
}
