/*
 * Holds a decoded PvP info reply: win, lose and total counts, the league and its grade, rank and
 * rs with the earlier preRS, the current bp, the streak count and status, the season end time, and
 * a list of recent match logs.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPInfo {
		/// <summary>
		/// OK is 0, so a reply that omits result decodes as OK.
		/// </summary>
		public enum ResultCode {
			OK = 0,
			UNKOWN = 1,
			TABLE_NOT_FOUND = 2,
		}

		[ProtoMember(1)] public int continue_count;
		[ProtoMember(2)] public ePvPContinueStatus continue_status;
		[ProtoMember(3)] public int current_bp;
		[ProtoMember(4)] public ePvPLeague league;
		[ProtoMember(5)] public int league_grade;
		/// <summary>
		/// Starts as an empty list, so a reply with no logs leaves it empty rather than null.
		/// </summary>
		[ProtoMember(6)] public List<PvPVSLogSimple> log = new List<PvPVSLogSimple>();
		[ProtoMember(7)] public int lose;
		[ProtoMember(8)] public int preRS;
		[ProtoMember(9)] public int rank;
		[ProtoMember(10)] public ResultCode result;
		[ProtoMember(11)] public int rs;
		[ProtoMember(12)] public long season_end_time;
		[ProtoMember(13)] public int total_vs;
		[ProtoMember(14)] public int win;
	}
}
