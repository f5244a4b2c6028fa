using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PP_UP; the server answers with ResPpUp.
	[ProtoContract]
	public class ReqPpUp {
		[ProtoMember(1)] public int temp;
	}
}
