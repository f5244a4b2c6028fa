using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class HeroSimpleExp {
		[ProtoMember(1)] public int exp;
		[ProtoMember(2)] public long sn;
	}
}
