/*
 * Holds the outcome of a devil castle versus search as decoded by protobuf-net, with each field
 * bound to its ProtoMember tag number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_VS_SEARCH, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleVSSearch {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotFound = 3,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public List<PvPMatchingSimple> vs_heros = new List<PvPMatchingSimple>();
		[ProtoMember(4)] public long vs_end_time;
		[ProtoMember(5)] public int vs_league;
		[ProtoMember(6)] public int vs_league_grade;
		[ProtoMember(7)] public int vs_level;
		[ProtoMember(8)] public int vs_lost_gold;
		/// <summary>
		/// vs_nick has no initializer, so it stays null when the message omits it, unlike vs_heros,
		/// which starts as an empty list.
		/// </summary>
		[ProtoMember(9)] public string vs_nick;
		[ProtoMember(10)] public long vs_protect_end_time;
		[ProtoMember(11)] public long vs_protect_start_time;
		[ProtoMember(12)] public long vs_start_time;
	}
}
