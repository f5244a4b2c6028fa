using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_INFO; the server answers with ResDevilCastleInfo.
	[ProtoContract]
	public class ReqDevilCastleInfo {
	}
}
