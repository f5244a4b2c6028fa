using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GAME_LOADING; the server answers with ResGameLoading.
	[ProtoContract]
	public class ReqGameLoading {
		[ProtoMember(1)] public int temp;
	}
}
