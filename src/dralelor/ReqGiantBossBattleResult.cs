using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGiantBossBattleResult {
		[ProtoMember(1)] public int boss_hp1;
		[ProtoMember(2)] public int boss_hp2;
		[ProtoMember(3)] public int boss_hp3;
		[ProtoMember(4)] public bool is_win;
		[ProtoMember(5)] public eGiantBossPhase phase;
	}
}
