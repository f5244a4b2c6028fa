using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonFloorList {
		[ProtoMember(1)] public eTowerAreaType tower_area_type;
		[ProtoMember(2)] public eTowerType tower_type;
	}
}
