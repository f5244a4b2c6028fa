using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FINAL_DATA; the server answers with ResFinalData.
	[ProtoContract]
	public class ReqFinalData {
		[ProtoMember(1)] public int temp;
	}
}
