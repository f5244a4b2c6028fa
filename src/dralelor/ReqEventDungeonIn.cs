using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_IN; the server answers with ResEventDungeonIn.
	[ProtoContract]
	public class ReqEventDungeonIn {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int floor;
	}
}
