using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_TRY_HERO_LEVELUP; the server answers with ResTryHeroLevelUp.
	[ProtoContract]
	public class ReqTryHeroLevelUp {
		[ProtoMember(1)] public long hero_sn;
	}
}
