/// <summary>
/// Element: _None 0, then Fire 1, Water 2, Land (tree) 3, Wind 4, Dark 5, Light 6, and _End 7, which
/// sizes the per-element arrays. The names with an underscore are the puzzle block's element
/// types (the same numbers), and None, NONE, Null, Nothing, none, _Null and Max all mean no element,
/// which GetElementTypeByItemIndex answers with. The puzzle stones after _End are the tile item
/// types; the ones before SilenceStone show their element tile when opened.
/// </summary>
public enum eElement
{
	_None = 0,
	None = _None,
	NONE = _None,
	none = _None,
	Null = _None,
	Nothing = _None,
	_Null = _None,
	Max = _None,

	Fire = 1,
	Water = 2,
	Land = 3,
	Wind = 4,
	Dark = 5,
	Light = 6,
	_Fire = Fire,
	_Water = Water,
	_Tree = Land,
	_Wind = Wind,
	_Dark = Dark,
	_Light = Light,

	_End = 7,

	PowerUpSword = 11,
	PowerUpShield,
	PowerUpFlag,
	HPHeal,
	PowerUp,
	PowerDown,
	NoFootPrint,
	AllMarkFootPrint,
	FreezeStone,
	TeleportStone,
	SilenceStone,
	BlindStone,
	Invincibility,
	HPRegeneration,
	CooltimeReset,
}
