using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonRewardInfo {
		[ProtoMember(1)] public int reward_count;
		[ProtoMember(2)] public int reward_index;
		[ProtoMember(3)] public int reward_type;
	}
}
