// Stand-in of the Kakao SDK's native bridge KakaoNativeExtension: not signed in, so no access token.
public static class KakaoNativeExtension {
	public static string getAccessToken() {
		return string.Empty;
	}
}
