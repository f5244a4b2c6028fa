/*
 * Boss floor state for the user with user_sn: boss code, level, table index, current and maximum
 * hp, clear count and an eSuperBossState.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class BossFloor {
		[ProtoMember(1)] public int boss_code;
		[ProtoMember(2)] public int boss_hp;
		[ProtoMember(3)] public int boss_level;
		[ProtoMember(4)] public int boss_max_hp;
		[ProtoMember(5)] public int boss_table_index;
		[ProtoMember(6)] public int clear_count;
		/// <summary>
		/// protobuf-net sends this enum as its integer value, so enum members must keep their
		/// numbers.
		/// </summary>
		[ProtoMember(7)] public global::eSuperBossState state;
		[ProtoMember(8)] public long user_sn;
	}
}
