// Stand-in of the Fenvirio platform SDK: answers through the game's FenvirioSDKInterface listener (P3FenvirioSDKListener) as a guest; payment answers unpaid; banners and web views show nothing.
using UnityEngine;

namespace Fenvirio {
	public static class FenvirioSDK {
		// userType of a guest sign-in, as eFenvirioUserType numbers it.
		public const int GUEST_USER_TYPE = (int)eFenvirioUserType.Guest;

		private static int _guestCount = 0;

		// The listener the SDK calls back: the first live component that implements the interface.
		private static FenvirioSDKInterface FindListener() {
			foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) {
				FenvirioSDKInterface listener = mb as FenvirioSDKInterface;
				if (listener != null) {
					return listener;
				}
			}
			Debug.Log("FenvirioSDK: no listener");
			return null;
		}

		public static class Auth {
			// Auth init answers that the user is a guest, not a Fenvirio member.
			public static void initAuth() {
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					listener.onAuthInitSuccess(true, false);
				}
			}

			// Auto-login signs the guest in with a new session token.
			public static void checkAutoLogin() {
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					_guestCount++;
					string token = "guest-session-" + _guestCount;
					listener.onLoginSuccess(token, token, GUEST_USER_TYPE);
				}
			}
		}

		public static class Core {
			public static string language = string.Empty;
			public static string userNo = string.Empty;

			public static void setLanguage(string languageISO639_1) {
				language = languageISO639_1;
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					listener.onChangeLanguageSuccess();
				}
			}

			public static void setUserInfo(string userNo, string characterNo, int serverNo, int level, string nickname) {
				Core.userNo = userNo;
			}
		}

		public static class InGameSP {
			public static void showFloatingMenu() {
				Debug.Log("FenvirioSDK: floating menu");
			}

			public static void requestExitPopupInfo() {
			}

			// No banner is shown: the listener hears that it was closed with nothing in it.
			public static void showFullBanner(string bannerType) {
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					listener.closeFullBannerNothing(bannerType);
				}
			}

			public static void showNoticeWebView() {
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					listener.onWebViewClosed();
				}
			}
		}

		public static class Push {
			// No push service: registration reports no token.
			public static void registerGCM(string senderId) {
				FenvirioSDKInterface listener = FindListener();
				if (listener != null) {
					listener.onPushSuccess(string.Empty, false);
				}
			}
		}

		public static class Billing {
			// A payment answers unpaid.
			public static void pay(string productId, string payload) {
				FenvirioSDKInterface listener = FindListener();
				if (listener == null) {
					return;
				}
				listener.onPayFailed("unpaid");
			}
		}
	}
}
