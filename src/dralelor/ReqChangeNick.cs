using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_NICK; the server answers with ResChangeNick.
	[ProtoContract]
	public class ReqChangeNick {
		[ProtoMember(1)] public string nick;
	}
}
