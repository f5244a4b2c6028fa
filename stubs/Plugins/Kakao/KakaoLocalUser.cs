// Stand-in of the Kakao SDK's KakaoLocalUser: the signed-in Kakao user; not signed in, so no user id.
public class KakaoLocalUser {
	private static KakaoLocalUser _instance;

	public static KakaoLocalUser Instance {
		get {
			if (_instance == null) {
				_instance = new KakaoLocalUser();
			}
			return _instance;
		}
	}

	public string userId = string.Empty;
}
