namespace dralelor {
	public enum ePacketID {
		RES_FRIEND_LIST = 0,
		RES_FIND_FRIEND = 1,
		RES_FRIEND_SEND_DP = 2,
		RES_ADD_FRIEND = 3,
		RES_DEL_FRIEND = 4,
		RES_FRIEND_ACCEPT = 5,
		RES_FRIEND_REJECT = 6,
	}
}
