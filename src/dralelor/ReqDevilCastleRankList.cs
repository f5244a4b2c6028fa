using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEVIL_CASTLE_RANK_LIST; the server answers with ResDevilCastleRankList.
	[ProtoContract]
	public class ReqDevilCastleRankList {
		[ProtoMember(1)] public int page;
	}
}
