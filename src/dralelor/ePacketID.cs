namespace dralelor {
	// Response protocol ids of the friend screens; the numbers are RES_GAME_PROTOCOL's.
	public enum ePacketID {
		RES_FRIEND_LIST = 46,
		RES_FIND_FRIEND = 104,
		RES_FRIEND_SEND_DP = 47,
		RES_ADD_FRIEND = 105,
		RES_DEL_FRIEND = 106,
		RES_FRIEND_ACCEPT = 109,
		RES_FRIEND_REJECT = 110,
	}
}
