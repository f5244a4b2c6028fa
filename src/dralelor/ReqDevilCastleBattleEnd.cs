using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_BATTLE_END; the server answers with ResDevilCastleBattleEnd.
	[ProtoContract]
	public class ReqDevilCastleBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
