using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChangeAssistHero {
		[ProtoMember(1)] public long die_hero_sn;
	}
}
