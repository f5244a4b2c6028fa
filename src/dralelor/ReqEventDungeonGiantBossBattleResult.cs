using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_RESULT; the server answers with ResEventDungeonGiantBossBattleResult.
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleResult {
		[ProtoMember(1)] public int boss_hp1;
		[ProtoMember(2)] public int boss_hp2;
		[ProtoMember(3)] public int boss_hp3;
		[ProtoMember(4)] public bool is_win;
		[ProtoMember(5)] public eGiantBossPhase phase;
	}
}
