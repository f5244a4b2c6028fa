using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_MATCHING_LOBBY; the server answers with ResDevilCastleMatchingLobby.
	[ProtoContract]
	public class ReqDevilCastleMatchingLobby {
	}
}
