/// <summary>
/// Sort orders of the evolution list; the numbers are the sort buttons' indexes (P3String).
/// </summary>
public enum eHeroEvolutionSortType
{
	Grade = 1,
	Element,
}
