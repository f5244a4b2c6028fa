/*
 * One achievement's progress as a protobuf message; the ProtoMember numbers are the wire field
 * tags, so they have to stay the same.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class AchieveSimple {
		[ProtoMember(1)] public int complete_bit;
		[ProtoMember(2)] public int current_count;
		[ProtoMember(3)] public int group_index;
		[ProtoMember(4)] public int reward_bit;
		[ProtoMember(5)] public long sn;
	}
}
