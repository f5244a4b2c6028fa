using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleSpeed {
		[ProtoMember(1)] public float speed;
	}
}
