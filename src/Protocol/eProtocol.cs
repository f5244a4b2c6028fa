// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum eProtocol {
	RES_DEVIL_CASTLE_RANK_LIST = 161,
	RES_EVENT_DUNGEON_RANK_LIST = 162,
	RES_FRIEND_LIST = 46,
}
