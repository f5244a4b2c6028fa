// Stand-in of the Kakao login data the game sends its server (Util.GetOnlyKakao): user, token, client id and SDK version.
public class OnlyKakaoLoginInfo {
	public string user_id;
	public string access_token;
	public string client_id;
	public string sdkver;
}
