/*
 * Per-user event progress: battle count, max floor, pt, a prologue flag, and the state of the
 * user's giant boss, meaning its index, level, clear count, expiry time and three hp values with
 * their maximums.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventUser {
		[ProtoMember(1)] public int battle_count;
		[ProtoMember(2)] public int giant_boss_clear_count;
		[ProtoMember(3)] public long giant_boss_expire_time;
		/// <summary>
		/// hp1 to hp3 pair with max_hp1 to max_hp3 by suffix, the same layout GiantBossInfo uses.
		/// </summary>
		[ProtoMember(4)] public int giant_boss_hp1;
		[ProtoMember(5)] public int giant_boss_hp2;
		[ProtoMember(6)] public int giant_boss_hp3;
		[ProtoMember(7)] public int giant_boss_index;
		[ProtoMember(8)] public int giant_boss_level;
		[ProtoMember(9)] public int giant_boss_max_hp1;
		[ProtoMember(10)] public int giant_boss_max_hp2;
		[ProtoMember(11)] public int giant_boss_max_hp3;
		[ProtoMember(12)] public int max_floor;
		[ProtoMember(13)] public bool prologue;
		[ProtoMember(14)] public int pt;
	}
}
