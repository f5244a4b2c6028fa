// Stand-in of Android Native's GooglePlayConnectionResult: how a sign-in attempt ended (Google's ConnectionResult codes).
public class GooglePlayConnectionResult {
	public const int SUCCESS = 0;
	public const int SIGN_IN_REQUIRED = 4;
	public const int CANCELED = 13;

	public int code;

	public GooglePlayConnectionResult(int code) {
		this.code = code;
	}

	public bool IsSuccess {
		get { return code == SUCCESS; }
	}
}
