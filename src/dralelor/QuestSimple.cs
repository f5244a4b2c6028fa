/*
 * Quest progress keyed by sn: group index, two bit fields, six item counts, and monster and
 * progress counts.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class QuestSimple {
		[ProtoMember(1)] public int complete_bit;
		[ProtoMember(2)] public int group_index;
		/// <summary>
		/// The six item counts are separate tags 3 to 8 rather than a repeated field, so a seventh
		/// count would need a new tag above 12.
		/// </summary>
		[ProtoMember(3)] public int req_item_count1;
		[ProtoMember(4)] public int req_item_count2;
		[ProtoMember(5)] public int req_item_count3;
		[ProtoMember(6)] public int req_item_count4;
		[ProtoMember(7)] public int req_item_count5;
		[ProtoMember(8)] public int req_item_count6;
		[ProtoMember(9)] public int req_monster_count;
		[ProtoMember(10)] public int req_progress_count;
		[ProtoMember(11)] public int reward_bit;
		[ProtoMember(12)] public long sn;
	}
}
