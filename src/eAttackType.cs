// 공격 타입
public enum eAttackType
{
	/// <summary>
	/// _None is zero, so Melee starts at 1 and an unset field holds no attack type.
	/// </summary>
	_None,
	
	Melee,		// 근접
	Range,		// 원거리
	SelfBase	// 자체 연출
}
