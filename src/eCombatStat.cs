/// <summary>
/// Slots of the combat stat arrays, the same numbers as eCombatStatType.
/// </summary>
public enum eCombatStat
{
	HP = 1,
	hp = HP,
	ATTACK = 2,
	DEFENCE = 3,
}
