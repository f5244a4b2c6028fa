using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_LEVEL_UP_GROUP; the server answers with ResHeroLevelUpGroup.
	[ProtoContract]
	public class ReqHeroLevelUpGroup {
	}
}
