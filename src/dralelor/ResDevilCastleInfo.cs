/*
 * Receives the player's devil castle status: league and grade, level, score, gold lost and stolen,
 * an is_receive flag, and a start and end time pair.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleInfo {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
		}

		[ProtoMember(1)] public long end_time;
		[ProtoMember(2)] public bool is_receive;
		/// <summary>
		/// An enum here, but a plain int in ResDevilCastleMatching.
		/// </summary>
		[ProtoMember(3)] public ePvPLeague league;
		[ProtoMember(4)] public int league_grade;
		[ProtoMember(5)] public int level;
		[ProtoMember(6)] public int lost_gold;
		[ProtoMember(7)] public ResultCode result;
		[ProtoMember(8)] public int score;
		[ProtoMember(9)] public long start_time;
		[ProtoMember(10)] public int steal_gold;
	}
}
