using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_CASH_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserCashInfo {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE_INFO = 2,
		}

		[ProtoMember(1)] public int charged_cash;
		[ProtoMember(2)] public int free_cash;
		[ProtoMember(3)] public ResultCode result;
	}
}
