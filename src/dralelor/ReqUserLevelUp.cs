using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_LEVEL_UP; the server answers with ResUserLevelUp.
	[ProtoContract]
	public class ReqUserLevelUp {
	}
}
