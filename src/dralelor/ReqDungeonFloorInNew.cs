using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_IN_NEW; the server answers with ResDungeonFloorInNew.
	[ProtoContract]
	public class ReqDungeonFloorInNew {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public long friend_sn;
		[ProtoMember(3)] public bool is_week_hero;
		[ProtoMember(4)] public eTowerType tower_type;
	}
}
