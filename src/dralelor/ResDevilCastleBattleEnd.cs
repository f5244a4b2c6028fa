/*
 * Receives the end of a devil castle battle: win flag, result code, continue state, gold, pvp
 * point and score both gained and current, plus win and loss counts.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_BATTLE_END, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleBattleEnd {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
			ALREADY_REWARDED = 3,
		}

		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int continue_count;
		/// <summary>
		/// Reuses the PvP continue-status enum.
		/// </summary>
		[ProtoMember(4)] public ePvPContinueStatus continue_status;
		[ProtoMember(5)] public int current_gold;
		[ProtoMember(6)] public int current_pvp_point;
		[ProtoMember(7)] public int current_score;
		[ProtoMember(8)] public int gain_gold;
		[ProtoMember(9)] public int gain_pvp_point;
		[ProtoMember(10)] public int gain_score;
		[ProtoMember(11)] public int lose;
		[ProtoMember(12)] public int win;
	}
}
