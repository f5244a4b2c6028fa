using ProtoBuf;

namespace dralelor {
	// Response message RES_ASSIST_FRIEND, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAssistFriend {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
