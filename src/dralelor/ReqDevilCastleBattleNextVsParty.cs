using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_BATTLE_NEXT_VS_PARTY; the server answers with ResDevilCastleBattleNextVsParty.
	[ProtoContract]
	public class ReqDevilCastleBattleNextVsParty {
	}
}
