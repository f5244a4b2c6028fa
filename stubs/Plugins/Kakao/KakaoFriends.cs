// Stand-in of the Kakao SDK's KakaoFriends: the signed-in user's Kakao friends; not signed in, so both lists are empty.
using System.Collections.Generic;

public class KakaoFriends {
	public class Friend {
		public string userid = string.Empty;
		public string nickname = string.Empty;
		public string profileImageUrl = string.Empty;
		public bool supportedDevice;
	}

	private static KakaoFriends _instance;

	public static KakaoFriends Instance {
		get {
			if (_instance == null) {
				_instance = new KakaoFriends();
			}
			return _instance;
		}
	}

	// Kakao friends who could be invited.
	public List<Friend> friends = new List<Friend>();
	// Kakao friends who play the game.
	public List<Friend> appFriends = new List<Friend>();
}
