using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_RESTORE_MAP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonRestoreMap {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public bool is_restore_map;
		[ProtoMember(2)] public int restore_floor;
		[ProtoMember(3)] public global::eTowerType restore_tower_type;
		[ProtoMember(4)] public ResultCode result;
	}
}
