using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GIANT_BOSS_BATTLE_RESULT; the server answers with ResGiantBossBattleResult.
	[ProtoContract]
	public class ReqGiantBossBattleResult {
		[ProtoMember(1)] public int boss_hp1;
		[ProtoMember(2)] public int boss_hp2;
		[ProtoMember(3)] public int boss_hp3;
		[ProtoMember(4)] public bool is_win;
		[ProtoMember(5)] public eGiantBossPhase phase;
	}
}
