using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleStart {
		[ProtoMember(1)] public eGiantBossPhase phase;
	}
}
