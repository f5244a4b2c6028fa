// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public static class eFRW_PROTOCOL {
	public const int RES_CHANGE_ETHER_ELEMENT = 185;
	public const int RES_ETHER_CONVERTION = 184;
	public const int RES_HERO_OUT = 102;
	public const int RES_HERO_WAKE_UP = 135;
	public const int RES_INVENTORY_ITEM_USE = 7;
	public const int RES_OPEN_EQUIP_SLOT = 133;
}
