using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_INFO; the server answers with ResUserInfo.
	[ProtoContract]
	public class ReqUserInfo {
	}
}
