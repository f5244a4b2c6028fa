using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonRestoreMap {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public bool is_restore_map;
		[ProtoMember(2)] public int restore_floor;
		[ProtoMember(3)] public eTowerType restore_tower_type;
		[ProtoMember(4)] public ResultCode result;
	}
}
