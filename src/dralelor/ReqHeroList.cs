using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_LIST; the server answers with ResHeroList.
	[ProtoContract]
	public class ReqHeroList {
		[ProtoMember(1)] public int temp;
	}
}
