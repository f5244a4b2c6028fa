using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_STATUS; the server answers with ResDungeonBattleStatus.
	[ProtoContract]
	public class ReqDungeonBattleStatus {
		[ProtoMember(1)] public List<BattleStatusHero> heros = new List<BattleStatusHero>();
		[ProtoMember(2)] public bool is_final;
		[ProtoMember(3)] public bool is_win;
		[ProtoMember(4)] public List<BattleStatusMonster> monsters = new List<BattleStatusMonster>();
		[ProtoMember(5)] public int total_foot_print;
	}
}
