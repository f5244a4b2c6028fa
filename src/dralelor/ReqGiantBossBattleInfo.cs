using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GIANT_BOSS_BATTLE_INFO; the server answers with ResGiantBossBattleInfo.
	[ProtoContract]
	public class ReqGiantBossBattleInfo {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
