namespace dralelor {
	public enum eFriendTab {
		Friend = 0,
		AddReq = 1,
		Invite = 2,
		FRIEND_LIST = 3,
		FRIEND_ACCEPT_LIST = 4,
		PVP_INVITE = 5,
		FRIEND = 6,
	}
}
