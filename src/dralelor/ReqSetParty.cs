using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SET_PARTY; the server answers with ResSetParty.
	[ProtoContract]
	public class ReqSetParty {
		[ProtoMember(1)] public List<HeroSimpleParty> info = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int party_no;
	}
}
