using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_LOGIN_EVENT_LIST; the server answers with ResLoginEventList.
	[ProtoContract]
	public class ReqLoginEventList {
		[ProtoMember(1)] public int temp;
	}
}
