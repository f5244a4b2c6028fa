/*
 * Giant boss state: table index, level, three hp values with their maximums, a try count and four
 * long time values for start, expiry, next start and next try.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class GiantBossInfo {
		[ProtoMember(1)] public long expire_time;
		[ProtoMember(2)] public int hp1;
		[ProtoMember(3)] public int hp2;
		[ProtoMember(4)] public int hp3;
		[ProtoMember(5)] public int level;
		[ProtoMember(6)] public int max_hp1;
		[ProtoMember(7)] public int max_hp2;
		[ProtoMember(8)] public int max_hp3;
		/// <summary>
		/// The time fields are longs, unlike the int hp and level fields.
		/// </summary>
		[ProtoMember(9)] public long next_start_time;
		[ProtoMember(10)] public long next_try_time;
		[ProtoMember(11)] public long start_time;
		[ProtoMember(12)] public int table_index;
		[ProtoMember(13)] public int try_count;
	}
}
