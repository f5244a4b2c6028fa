// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum OperationCode {
	RES_ATTENDANCE_LIST = 131,
	RES_DUNGEON_RESTORE_MAP = 62,
	RES_EVENT_LIST = 183,
	RES_EVENT_USER_INFO = 186,
	RES_LOGIN_EVENT_LIST = 141,
	RES_NEW_EVENT_COUNT = 111,
	RES_SELECT_PARTY = 42,
	RES_USER_CASH_INFO = 136,
}
