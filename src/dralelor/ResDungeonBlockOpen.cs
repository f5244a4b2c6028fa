using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BLOCK_OPEN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBlockOpen {
		public enum ResultCode {
			NOT_EQUAL_BLOCK_LENGTH = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
