using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_OUT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorOut {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
