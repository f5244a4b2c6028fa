using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_REVIVAL; the server answers with ResRevival.
	[ProtoContract]
	public class ReqRevival {
	}
}
