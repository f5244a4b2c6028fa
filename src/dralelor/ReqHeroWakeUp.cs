using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_WAKE_UP; the server answers with ResHeroWakeUp.
	[ProtoContract]
	public class ReqHeroWakeUp {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long material_hero_sn;
	}
}
