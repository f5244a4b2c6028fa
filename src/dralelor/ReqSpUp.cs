using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SP_UP; the server answers with ResSpUp.
	[ProtoContract]
	public class ReqSpUp {
		[ProtoMember(1)] public int temp;
	}
}
