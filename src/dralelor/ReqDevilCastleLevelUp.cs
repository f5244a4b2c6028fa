using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_LEVELUP; the server answers with ResDevilCastleLevelUp.
	[ProtoContract]
	public class ReqDevilCastleLevelUp {
	}
}
