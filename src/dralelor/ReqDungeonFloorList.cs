using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_LIST; the server answers with ResDungeonFloorList.
	[ProtoContract]
	public class ReqDungeonFloorList {
		[ProtoMember(1)] public eTowerAreaType tower_area_type;
		[ProtoMember(2)] public eTowerType tower_type;
	}
}
