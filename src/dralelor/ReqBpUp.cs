using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_BP_UP; the server answers with ResBpUp.
	[ProtoContract]
	public class ReqBpUp {
		[ProtoMember(1)] public int temp;
	}
}
