using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_OUT; the server answers with ResPvPOut.
	[ProtoContract]
	public class ReqPvPOut {
	}
}
