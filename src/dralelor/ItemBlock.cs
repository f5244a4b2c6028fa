using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class ItemBlock {
		[ProtoMember(1)] public int block_no;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public int type;
	}
}
