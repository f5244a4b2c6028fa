/// <summary>
/// Slots of the combat stat arrays, the same numbers as eCombatStatType (HP 1 to Evade 6).
/// </summary>
public enum eCombatStats
{
	HP = 1,
	ATTACK = 2,
	DEFENSE = 3,
	ATTACKSPEED = 4,
	CRITICAL = 5,
	EVASION = 6,
}
