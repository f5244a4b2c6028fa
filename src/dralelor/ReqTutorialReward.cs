using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqTutorialReward {
		[ProtoMember(1)] public int tutorial_seq;
	}
}
