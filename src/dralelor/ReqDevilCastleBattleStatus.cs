using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_BATTLE_STATUS; the server answers with ResDevilCastleBattleStatus.
	[ProtoContract]
	public class ReqDevilCastleBattleStatus {
		[ProtoMember(1)] public bool is_final;
		[ProtoMember(2)] public bool is_win;
		[ProtoMember(3)] public List<BattleStatusHero> myHeros = new List<BattleStatusHero>();
		[ProtoMember(4)] public List<BattleStatusHero> vsHeros = new List<BattleStatusHero>();
	}
}
