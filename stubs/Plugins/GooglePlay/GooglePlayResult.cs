// Stand-in of Android Native's GooglePlayResult: the outcome of a Google Play request (response 0 is success).
public class GooglePlayResult {
	public const int STATUS_OK = 0;
	public const int STATUS_CLIENT_RECONNECT_REQUIRED = 2;

	public int response;
	public string message;

	public GooglePlayResult(int code, string message) {
		this.response = code;
		this.message = message;
	}

	public bool isSuccess {
		get { return response == STATUS_OK; }
	}
}
