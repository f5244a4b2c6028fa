using ProtoBuf;

namespace dralelor {
	// Response message RES_CHANGE_NICK, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChangeNick {
		public enum ResultCode {
			SUCCESS = 0,
			NAME_ERROR = 1,
			ALREADY_USE_NAME = 2,
			UNAVAILABLE_STRING = 3,
			UNKNOWN_ERROR = 4,
			WRONG_TABLE = 5,
			WRONG_COUPON = 6,
			INVALID_TIME = 7,
		}

		[ProtoMember(1)] public string nick;
		[ProtoMember(2)] public ResultCode result;
	}
}
