/*
 * Decodes a super boss reset reply: boss hp and max hp, the clear count, cash left and spent, and
 * table_inedx.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_RESET, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossReset {
		public enum ResultCode {
			/// <summary>
			/// SUCCESS is 0, the default that an absent result field decodes to.
			/// </summary>
			SUCCESS = 0,
			ERROR = 1,
			ERROR_DATA = 2,
			ERROR_NOT_ENOUGH_CASH = 3,
			ERROR_BOSS = 4,
		}

		[ProtoMember(1)] public int boss_hp;
		[ProtoMember(2)] public int boss_max_hp;
		[ProtoMember(3)] public int clear_count;
		[ProtoMember(4)] public int current_cash;
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public int spend_cash;
		[ProtoMember(7)] public int table_inedx;
	}
}
