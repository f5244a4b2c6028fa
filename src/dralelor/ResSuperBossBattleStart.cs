/*
 * Decodes the start of a super boss battle: four start_pos values, the boss key and cash as
 * balances with the amounts spent, and table_index. result's only named value is OK, which is 0.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_BATTLE_START, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossBattleStart {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int critical_start_pos;
		[ProtoMember(2)] public int current_boss_key;
		[ProtoMember(3)] public int current_cash;
		[ProtoMember(4)] public int double_start_pos;
		[ProtoMember(5)] public int evade_start_pos;
		[ProtoMember(6)] public ResultCode result;
		[ProtoMember(7)] public int skill_learn_start_pos;
		[ProtoMember(8)] public int spend_boss_key;
		[ProtoMember(9)] public int spend_cash;
		[ProtoMember(10)] public int table_index;
	}
}
