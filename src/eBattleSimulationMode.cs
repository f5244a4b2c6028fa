// 2016.01.07 시뮬레이션 타입 - Normal : 일반, Premium : 프리미엄
public enum eBattleSimulationMode
{
	/// <summary>
	/// Values are 0 and 1, so Normal is also the default of an unset field.
	/// </summary>
	Normal		= 0,
	Premium		= 1
}
