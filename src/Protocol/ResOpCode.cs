// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum ResOpCode {
	RES_HERO_OUT = 102,
	RES_HERO_OUT_GROUP = 103,
	RES_SHOP_SELL = 16,
}
