/// <summary>
/// Sort orders of the hero lists; the numbers are the sort buttons' indexes (P3String): Grade 1 to HP 6.
/// </summary>
public enum eHeroSortType
{
	_None = 0,
	Grade = 1,
	Element,
	Level,
	ATT,
	DEF,
	HP,
}
