/// <summary>
/// Sort orders of the item list; the numbers are the sort buttons' indexes (P3String).
/// </summary>
public enum eItemSortType
{
	Equip = 1,
	Potion,
	ExpUp,
	Count,
	SellPrice,
}
