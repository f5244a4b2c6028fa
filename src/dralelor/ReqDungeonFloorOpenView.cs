using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonFloorOpenView {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public eTowerType type;
	}
}
