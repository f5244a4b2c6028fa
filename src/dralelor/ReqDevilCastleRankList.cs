using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDevilCastleRankList {
		[ProtoMember(1)] public int page;
	}
}
