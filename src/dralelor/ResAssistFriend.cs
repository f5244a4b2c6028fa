using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResAssistFriend {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
