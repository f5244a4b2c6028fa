using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_MATCHING; the server answers with ResDevilCastleMatching.
	[ProtoContract]
	public class ReqDevilCastleMatching {
	}
}
