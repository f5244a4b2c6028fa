// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum eP3Command {
	RES_ELEMENT_SUMMON = 5,
	RES_EVENT_SUMMON = 212,
	RES_EVENT_SUMMON_FOR_ROULETTE = 236,
	RES_EVENT_SUMMON_FOR_STEP_UP = 235,
	RES_EVENT_SUMMON_INFO = 211,
}
