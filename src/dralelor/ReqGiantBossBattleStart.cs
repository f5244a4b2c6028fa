using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GIANT_BOSS_BATTLE_START; the server answers with ResGiantBossBattleStart.
	[ProtoContract]
	public class ReqGiantBossBattleStart {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
