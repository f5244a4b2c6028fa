// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum eP3NetProtocol {
	RES_DUNGEON_FLOOR_LIST = 57,
	RES_FLOOR_MISSION_REWARD = 108,
	RES_SIMULATION = 123,
}
