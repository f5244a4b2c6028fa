using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ACHIEVE_REWARD; the server answers with ResAchieveReward.
	[ProtoContract]
	public class ReqAchieveReward {
		[ProtoMember(1)] public int achieve_seq;
		[ProtoMember(2)] public long achieve_sn;
	}
}
