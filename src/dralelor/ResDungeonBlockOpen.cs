using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonBlockOpen {
		public enum ResultCode {
			NOT_EQUAL_BLOCK_LENGTH = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
