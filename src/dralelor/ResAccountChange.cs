using ProtoBuf;

namespace dralelor {
	// Response message RES_ACCOUNT_CHANGE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAccountChange {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
