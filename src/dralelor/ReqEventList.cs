using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_LIST; the server answers with ResEventList.
	[ProtoContract]
	public class ReqEventList {
	}
}
