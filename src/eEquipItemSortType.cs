/// <summary>
/// Sort orders of the equipment list; the numbers are the sort buttons' indexes (P3String).
/// </summary>
public enum eEquipItemSortType
{
	Grade = 1,
	ATT,
	DEF,
	HP,
}
