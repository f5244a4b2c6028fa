using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonFloorUp {
		[ProtoMember(1)] public int next_floor;
		[ProtoMember(2)] public int next_sub_floor;
		[ProtoMember(3)] public eTowerType type;
	}
}
