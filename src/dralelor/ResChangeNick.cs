using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResChangeNick {
		public enum ResultCode {
			NAME_ERROR = 0,
			ALREADY_USE_NAME = 1,
			UNAVAILABLE_STRING = 2,
			UNKNOWN_ERROR = 3,
			WRONG_TABLE = 4,
			WRONG_COUPON = 5,
			INVALID_TIME = 6,
		}

	}
}
