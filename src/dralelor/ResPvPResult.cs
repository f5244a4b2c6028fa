/*
 * Holds a decoded PvP result reply: whether the match was won, the clear time, the win and lose
 * counts, the streak, rs and the rs gained, the bp, dp and pvp point totals with what was gained,
 * and the league and grade.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPResult {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int clear_time;
		[ProtoMember(2)] public int continue_count;
		[ProtoMember(3)] public ePvPContinueStatus continue_status;
		[ProtoMember(4)] public int current_bp;
		[ProtoMember(5)] public int current_dp;
		[ProtoMember(6)] public int current_pvp_point;
		[ProtoMember(7)] public int gain_dp;
		[ProtoMember(8)] public int gain_pvp_point;
		[ProtoMember(9)] public int gain_rs;
		[ProtoMember(10)] public bool is_win;
		[ProtoMember(11)] public int lose;
		/// <summary>
		/// pvp_league and pvp_league_grade are plain ints here, while ResPvPInfo types its league
		/// as ePvPLeague, so moving a value between them needs a cast.
		/// </summary>
		[ProtoMember(12)] public int pvp_league;
		[ProtoMember(13)] public int pvp_league_grade;
		[ProtoMember(14)] public ResultCode result;
		[ProtoMember(15)] public int rs;
		[ProtoMember(16)] public int win;
	}
}
