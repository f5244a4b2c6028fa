using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Reward {
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public eRewardType type;
	}
}
