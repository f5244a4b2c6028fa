/// <summary>
/// Sort orders of the hero collection; the numbers are the sort buttons' indexes (P3String).
/// </summary>
public enum eHeroCollectionSortType
{
	Grade = 1,
	ATT,
	DEF,
	HP,
}
