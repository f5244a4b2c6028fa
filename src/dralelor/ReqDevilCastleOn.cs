using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_ON; the server answers with ResDevilCastleOn.
	[ProtoContract]
	public class ReqDevilCastleOn {
	}
}
