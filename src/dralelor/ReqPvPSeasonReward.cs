using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_SEASON_REWARD; the server answers with ResPvPSeasonReward.
	[ProtoContract]
	public class ReqPvPSeasonReward {
	}
}
