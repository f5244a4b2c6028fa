using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_USER_INFO; the server answers with ResEventUserInfo.
	[ProtoContract]
	public class ReqEventUserInfo {
		[ProtoMember(1)] public long event_sn;
	}
}
