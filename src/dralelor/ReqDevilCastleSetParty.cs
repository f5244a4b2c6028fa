using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_SET_PARTY; the server answers with ResDevilCastleSetParty.
	[ProtoContract]
	public class ReqDevilCastleSetParty {
		[ProtoMember(1)] public List<DevilCastleParty> list = new List<DevilCastleParty>();
	}
}
