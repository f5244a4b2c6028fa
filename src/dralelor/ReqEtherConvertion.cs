using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ETHER_CONVERTION; the server answers with ResEtherConvertion.
	[ProtoContract]
	public class ReqEtherConvertion {
		[ProtoMember(1)] public long hero_sn;
	}
}
