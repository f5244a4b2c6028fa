using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_RANK_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleRankList {
		public enum ResultCode {
			SUCCESS = 0,
			ERR_UNKNOWN = 1,
			ERR_TABLE = 2,
		}

		[ProtoMember(1)] public List<RankDataSimple> list = new List<RankDataSimple>();
		[ProtoMember(2)] public int my_rank;
		[ProtoMember(3)] public ResultCode result;
	}
}
