using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_BATTLE_NEXT_MY_PARTY; the server answers with ResDevilCastleBattleNextMyParty.
	[ProtoContract]
	public class ReqDevilCastleBattleNextMyParty {
	}
}
