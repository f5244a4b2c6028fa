using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonRankList {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int page;
		[ProtoMember(3)] public eEventDungeonRankType type;
	}
}
