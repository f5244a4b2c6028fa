using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Floor {
		[ProtoMember(1)] public int floor_code;
		[ProtoMember(2)] public bool is_all_clear_monster;
		[ProtoMember(3)] public bool is_clear;
	}
}
