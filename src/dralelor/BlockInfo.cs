using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class BlockInfo {
		[ProtoMember(1)] public int bit_flag;
		[ProtoMember(2)] public int element;
		[ProtoMember(3)] public int element_item_type;
	}
}
