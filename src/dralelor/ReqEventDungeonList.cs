using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_LIST; the server answers with ResEventDungeonList.
	[ProtoContract]
	public class ReqEventDungeonList {
		[ProtoMember(1)] public long event_sn;
	}
}
