// 2016.01.25 관전DP 모드 선택 - x1 : 일반, x2 : 2배

public enum eBattleTurboMode
{
	/// <summary>
	/// Values are 0 and 1, not the multipliers: x2 is 1, so map it before multiplying.
	/// </summary>
	x1 = 0,
	x2 = 1,

	// Other names the callers use for the same modes.
	NORMAL = x1,
	eX2 = x2,
}
