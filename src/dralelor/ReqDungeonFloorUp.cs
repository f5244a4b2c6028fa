using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_UP; the server answers with ResDungeonFloorUp.
	[ProtoContract]
	public class ReqDungeonFloorUp {
		[ProtoMember(1)] public int next_floor;
		[ProtoMember(2)] public int next_sub_floor;
		[ProtoMember(3)] public global::eTowerType type;
	}
}
