using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ACHIEVE_COMPLETE; the server answers with ResAchieveComplete.
	[ProtoContract]
	public class ReqAchieveComplete {
		[ProtoMember(1)] public int achieve_seq;
		[ProtoMember(2)] public long achieve_sn;
	}
}
