using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class HeroSimpleExp {
		[ProtoMember(1)] public int exp;
		[ProtoMember(2)] public long sn;
	}
}
