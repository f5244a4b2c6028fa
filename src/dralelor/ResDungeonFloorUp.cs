using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorUp {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int current_dp;
		[ProtoMember(2)] public int next_floor;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int type;
	}
}
