using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqTryHeroLevelUp {
		[ProtoMember(1)] public long hero_sn;
	}
}
