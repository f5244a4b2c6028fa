using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_STATUS; the server answers with ResEventDungeonGiantBossBattleStatus.
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleStatus {
		[ProtoMember(1)] public List<BattleStatusHero> heros = new List<BattleStatusHero>();
		[ProtoMember(2)] public bool is_final;
		[ProtoMember(3)] public bool is_win;
		[ProtoMember(4)] public List<BattleStatusMonster> monsters = new List<BattleStatusMonster>();
	}
}
