using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ACCOUNT_CHANGE; the server answers with ResAccountChange.
	[ProtoContract]
	public class ReqAccountChange {
		[ProtoMember(1)] public string id;
	}
}
