using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_RECHARGE_DP; the server answers with ResRechargeDP.
	[ProtoContract]
	public class ReqRechargeDP {
	}
}
