using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_CASH_INFO; the server answers with ResUserCashInfo.
	[ProtoContract]
	public class ReqUserCashInfo {
	}
}
