using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_POST_COUNT; the server answers with ResPostCount.
	[ProtoContract]
	public class ReqPostCount {
	}
}
