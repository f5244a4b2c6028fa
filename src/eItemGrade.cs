/// <summary>
/// grade column of the item table; grade1_rate to grade6_rate feed Ancient to Unique, and _Max sizes
/// the rate array.
/// </summary>
public enum eItemGrade
{
	Normal = 0,
	Ancient = 1,
	Holy,
	Legendary,
	Mythic,
	Epic,
	Unique,
	_Max,
}
