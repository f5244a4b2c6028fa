/// <summary>
/// Grades of the hero enchant stones, the index of the stone count arrays: low 1 to super 6.
/// </summary>
public enum eHeroEnchantStoneGrade
{
	low = 1,
	super = 6,
}
