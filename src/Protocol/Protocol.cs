// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public static class Protocol {
	public const int RES_BOSS_LIST = 64;
}
