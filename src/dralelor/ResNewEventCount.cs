using ProtoBuf;

namespace dralelor {
	// Response message RES_NEW_EVENT_COUNT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResNewEventCount {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE_INFO = 2,
		}

		[ProtoMember(1)] public int add_friend_count;
		[ProtoMember(2)] public int post_count;
		[ProtoMember(3)] public ResultCode result;
	}
}
