using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGiantBossBattleInfo {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
