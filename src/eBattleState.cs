// 2015.03.31 전투 Step Type

public enum eBattleState
{
	/// <summary>
	/// None is zero, so an unset step reads as None, not Idle.
	/// </summary>
	None,
	Idle,
	Skill,
	Attack,

	_End
}
