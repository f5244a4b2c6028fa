using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroWakeUp {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long material_hero_sn;
	}
}
