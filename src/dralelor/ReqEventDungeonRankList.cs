using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_RANK_LIST; the server answers with ResEventDungeonRankList.
	[ProtoContract]
	public class ReqEventDungeonRankList {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int page;
		[ProtoMember(3)] public eEventDungeonRankType type;
	}
}
