using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DP_UP; the server answers with ResDpUp.
	[ProtoContract]
	public class ReqDpUp {
	}
}
