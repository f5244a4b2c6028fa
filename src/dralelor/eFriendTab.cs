namespace dralelor {
	// Tabs of the friend list a request asks for.
	public enum eFriendTab {
		Friend = 0,
		FRIEND = 0,
		FRIEND_LIST = 0,
		AddReq = 1,
		FRIEND_ACCEPT_LIST = 1,
		Invite = 2,
		PVP_INVITE = 2,
	}
}
