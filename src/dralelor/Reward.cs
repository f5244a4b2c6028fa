using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class Reward {
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public eBattleRewardType type;
	}
}
