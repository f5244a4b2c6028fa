using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_TUTORIAL_REWARD; the server answers with ResTutorialReward.
	[ProtoContract]
	public class ReqTutorialReward {
		[ProtoMember(1)] public int tutorial_seq;
	}
}
