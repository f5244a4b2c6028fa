public enum eCombatStatType
{
	/// <summary>
	/// _None at 0 and _End at 8 bound the seven stats, which run from 1 to 7.
	/// </summary>
	_None,

	HP,				// 체력
	Attack,			// 물리 공격력
	Defense,		// 방어력
	AttackSpeed,	// 공격속도
	Critical,		// 치명률
	Evade,			// 회피율
	Accuracy,		// 명중률

	_End
}
