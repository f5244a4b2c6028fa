/// <summary>
/// Phases of the giant boss: the X_1 values are odd and X_2 follows X_1 directly (P3GaintBossMgr steps
/// an odd phase to the next number).
/// </summary>
public enum eGiantPhase
{
	None = 0,
	Phase1_1 = 1,
	Phase1_2,
	Phase2_1,
	Phase2_2,
	Phase3_1,
	Phase3_2,
	Phase4_1,
	Phase4_2,
	Phase5_1,
	Phase5_2,
	PhaseEnd,
}
