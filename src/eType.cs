/// <summary>
/// Slots of the character table's stat arrays (eight slots), the same numbers as eCombatStatType.
/// </summary>
public enum eType
{
	HP = 1,
	ATK = 2,
	DEF = 3,
}
