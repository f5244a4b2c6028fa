// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum OpCode {
	RES_TUTORIAL_BOOL_FLAG = 115,
	RES_TUTORIAL_REWARD = 113,
}
