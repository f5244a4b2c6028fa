using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_NEW_EVENT_COUNT; the server answers with ResNewEventCount.
	[ProtoContract]
	public class ReqNewEventCount {
	}
}
