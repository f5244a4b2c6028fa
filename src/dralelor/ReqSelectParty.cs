using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SELECT_PARTY; the server answers with ResSelectParty.
	[ProtoContract]
	public class ReqSelectParty {
		[ProtoMember(1)] public int party_no;
	}
}
