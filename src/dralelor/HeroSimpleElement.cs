using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class HeroSimpleElement {
		[ProtoMember(1)] public int element_enchant_level;
		[ProtoMember(2)] public int hp;
		[ProtoMember(3)] public long sn;
	}
}
