using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleInfo {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
