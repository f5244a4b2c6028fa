/// <summary>
/// Tile object kinds, explicitly numbered 0 through 5, starting at the chest box.
/// </summary>
public enum eTileType
{	
	tileObj_ChestBox  = 0,
	tileObj_Monster  = 1,
	tileObj_MonsterDoor = 2,
	tileObj_Item = 3,
	tileObj_break = 4,
	tinytileObj =5,
}
