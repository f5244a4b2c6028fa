/// <summary>
/// Slots of a character's stat arrays, the same numbers as eCombatStatType: HP 1 to ACCURACY 7
/// in one run (P3Monster walks them). MaxHp is the HP slot.
/// </summary>
public enum eCharacterStatType
{
	HP = 1,
	ATTACK = 2,
	DEFENSE = 3,
	ACCURACY = 7,
	MaxHp = HP,
}
