using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_COLLECTION; the server answers with ResHeroCollection.
	[ProtoContract]
	public class ReqHeroCollection {
	}
}
