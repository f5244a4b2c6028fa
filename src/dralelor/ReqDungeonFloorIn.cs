using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_IN; the server answers with ResDungeonFloorIn.
	[ProtoContract]
	public class ReqDungeonFloorIn {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public long friend_sn;
		[ProtoMember(3)] public bool is_week_hero;
		[ProtoMember(4)] public int sub_floor;
		[ProtoMember(5)] public eTowerType tower_type;
	}
}
