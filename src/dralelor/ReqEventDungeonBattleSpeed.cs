using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonBattleSpeed {
		[ProtoMember(1)] public float speed;
	}
}
