using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PARTY_INFO; the server answers with ResPartyInfo.
	[ProtoContract]
	public class ReqPartyInfo {
		[ProtoMember(1)] public int party_no;
	}
}
