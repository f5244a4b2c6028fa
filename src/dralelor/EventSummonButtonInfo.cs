using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class EventSummonButtonInfo {
		[ProtoMember(1)] public string image;
		[ProtoMember(2)] public int spend_jewel;
		[ProtoMember(3)] public object?[] summon_hero_count;
		[ProtoMember(4)] public bool is_sale;
		[ProtoMember(5)] public int seq;
	}
}
