using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_VS_SEARCH; the server answers with ResDevilCastleVSSearch.
	[ProtoContract]
	public class ReqDevilCastleVSSearch {
	}
}
