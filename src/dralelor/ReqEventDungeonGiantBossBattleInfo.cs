using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_INFO; the server answers with ResEventDungeonGiantBossBattleInfo.
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleInfo {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
