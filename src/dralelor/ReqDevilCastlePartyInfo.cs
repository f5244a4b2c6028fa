using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_PARTY_INFO; the server answers with ResDevilCastlePartyInfo.
	[ProtoContract]
	public class ReqDevilCastlePartyInfo {
	}
}
