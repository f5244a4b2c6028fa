using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_MATCHING; the server answers with ResPvPMatching.
	[ProtoContract]
	public class ReqPvPMatching {
	}
}
