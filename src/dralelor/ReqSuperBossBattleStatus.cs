using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_BATTLE_STATUS; the server answers with ResSuperBossBattleStatus.
	[ProtoContract]
	public class ReqSuperBossBattleStatus {
		[ProtoMember(1)] public List<BattleStatusHero> heros = new List<BattleStatusHero>();
		[ProtoMember(2)] public bool is_final;
		[ProtoMember(3)] public bool is_win;
		[ProtoMember(4)] public List<BattleStatusMonster> monsters = new List<BattleStatusMonster>();
	}
}
