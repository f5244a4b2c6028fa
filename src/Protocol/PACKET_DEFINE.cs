// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum PACKET_DEFINE {
	RES_SKILL_ENCHANT = 116,
	RES_SKILL_LEARN = 121,
	RES_SKILL_RETRY_ENCHANT = 118,
}
