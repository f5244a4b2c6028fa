using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GAME_LOGIN; the server answers with ResGameLogin.
	[ProtoContract]
	public class ReqGameLogin {
		[ProtoMember(1)] public int temp;
	}
}
