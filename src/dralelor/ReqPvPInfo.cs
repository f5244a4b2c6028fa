using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_INFO; the server answers with ResPvPInfo.
	[ProtoContract]
	public class ReqPvPInfo {
	}
}
