/*
 * Receives a devil castle match: result code, a critical table, both parties' hero lists, and the
 * opponent's profile, which mostly mirrors ResDevilCastleInfo fields under vs_ names.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_MATCHING, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleMatching {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotFound = 3,
			NotEnoughResource = 4,
			AlreadyAttacked = 5,
		}

		/// <summary>
		/// result takes tag 1 here, unlike most responses in this set.
		/// </summary>
		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<int> critical_table = new List<int>();
		[ProtoMember(3)] public List<PvPMatchingSimple> my_heros = new List<PvPMatchingSimple>();
		[ProtoMember(4)] public List<PvPMatchingSimple> vs_heros = new List<PvPMatchingSimple>();
		[ProtoMember(5)] public int vs_info;
		[ProtoMember(6)] public long vs_end_time;
		/// <summary>
		/// A plain int, while ResDevilCastleInfo.league is ePvPLeague; both encode as varints, so
		/// the numbers match on the wire.
		/// </summary>
		[ProtoMember(7)] public int vs_league;
		[ProtoMember(8)] public int vs_league_grade;
		[ProtoMember(9)] public int vs_level;
		[ProtoMember(10)] public int vs_lost_gold;
		[ProtoMember(11)] public string vs_nick;
		[ProtoMember(12)] public long vs_protect_end_time;
		[ProtoMember(13)] public long vs_protect_start_time;
		[ProtoMember(14)] public long vs_start_time;
	}
}
