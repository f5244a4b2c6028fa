using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_BATTLE_START; the server answers with ResDevilCastleBattleStart.
	[ProtoContract]
	public class ReqDevilCastleBattleStart {
	}
}
