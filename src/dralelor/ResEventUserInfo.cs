using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_USER_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventUserInfo {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE_INFO = 2,
			NO_EVENT_INFO = 3,
		}

		[ProtoMember(1)] public EventUser event_user;
		[ProtoMember(2)] public ResultCode result;
	}
}
