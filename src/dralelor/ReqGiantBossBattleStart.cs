using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGiantBossBattleStart {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
