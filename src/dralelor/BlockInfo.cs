using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class BlockInfo {
		[ProtoMember(1)] public int bit_flag;
		[ProtoMember(2)] public int element;
		[ProtoMember(3)] public int element_item_type;
	}
}
