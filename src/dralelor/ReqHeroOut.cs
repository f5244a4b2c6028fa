using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroOut {
		[ProtoMember(1)] public long hero_sn;
	}
}
