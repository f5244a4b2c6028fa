// Protocol ids of the devil castle requests; a response carries the same number as its request.
public static class MsgClient {
	// Protocol enum carried in messages.
	public enum Code {
		ReqDevilCastleOn = 147,
		ReqDevilCastleLevelUp = 149,
		ReqDevilCastleReward = 148,
		ReqDevilCastleMatchingLobby = 150,
		ReqDevilCastleVsSearch = 154,
		ReqDevilCastleMatching = 156,
	}
}
