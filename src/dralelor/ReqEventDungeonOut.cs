using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_OUT; the server answers with ResEventDungeonOut.
	[ProtoContract]
	public class ReqEventDungeonOut {
	}
}
