/// <summary>
/// Event summon kinds as P3GameMgr.iCurrentEventSummonType holds them: 1 normal, 2 step-up, 3 roulette.
/// </summary>
public static class e_SummonType
{
	public const int NORMAL_SUMMON = 1;
	public const int STEPUP_SUMMON = 2;
	public const int ROLLET_SUMMON = 3;
}
