/// <summary>
/// The opponent's castle found by devil castle matching (P3DevilCastleMgr.vs_info): owner, league,
/// castle level, protection and production times (DateTime ticks) and the gold it lost.
/// </summary>
public class P3DevilCastleVSInfo
{
	public string nick = string.Empty;
	public int league;						// dralelor.ePvPLeague
	public int league_grade;
	public int level;						// 성 레벨
	public long protect_start_time;
	public long protect_end_time;
	public long start_time;					// 생산 시작
	public long end_time;					// 생산 완료
	public int lost_gold;					// 빼앗긴 골드
}
