using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_OPEN_VIEW; the server answers with ResDungeonFloorOpenView.
	[ProtoContract]
	public class ReqDungeonFloorOpenView {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public eTowerType type;
	}
}
