using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonBattleSpeed {
		[ProtoMember(1)] public float speed;
		[ProtoMember(2)] public eTowerType type;
	}
}
