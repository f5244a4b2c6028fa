using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_ASSIST_HERO; the server answers with ResChangeAssistHero.
	[ProtoContract]
	public class ReqChangeAssistHero {
		[ProtoMember(1)] public long die_hero_sn;
	}
}
