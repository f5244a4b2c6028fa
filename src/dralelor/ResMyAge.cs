using ProtoBuf;

namespace dralelor {
	// Response message RES_MY_AGE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResMyAge {
		public enum ResultCode {
			SUCCESS = 0,
			UNKNOWN = 1,
			DATABASE_ERROR = 2,
			UNKNOWN_AGE_TYPE = 3,
			ALREADY_SET_MY_AGE = 4,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
