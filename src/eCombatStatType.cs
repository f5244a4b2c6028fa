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

	_End,

	// Other names the callers use for the same slots; Resist is the last stat.
	COUNT = _End,
	_Max = _End,
	None = _None,
	Health = HP,
	AP = Attack,
	DP = Defense,
	Defence = Defense,
	ASPD = AttackSpeed,
	CRI = Critical,
	Cri = Critical,
	CriticalRate = Critical,
	EVD = Evade,
	MissChance = Evade,
	Resist = Accuracy,
}
