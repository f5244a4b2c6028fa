using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_RANK_LIST; the server answers with ResPvPRankList.
	[ProtoContract]
	public class ReqPvPRankList {
	}
}
