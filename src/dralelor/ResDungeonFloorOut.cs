using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonFloorOut {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
