using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_START; the server answers with ResEventDungeonGiantBossBattleStart.
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleStart {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
