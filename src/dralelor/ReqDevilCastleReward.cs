using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_REWARD; the server answers with ResDevilCastleReward.
	[ProtoContract]
	public class ReqDevilCastleReward {
	}
}
