using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class HeroItem {
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public int hero_item_code;
	}
}
