using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_OUT; the server answers with ResHeroOut.
	[ProtoContract]
	public class ReqHeroOut {
		[ProtoMember(1)] public long hero_sn;
	}
}
