/*
 * One summon button, with its image, jewel cost, hero count per summon, sale flag and seq number.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventSummonButtonInfo {
		[ProtoMember(1)] public string image;
		[ProtoMember(2)] public int spend_jewel;
		[ProtoMember(3)] public int summon_hero_count;
		[ProtoMember(4)] public bool is_sale;
		[ProtoMember(5)] public int seq;
	}
}
