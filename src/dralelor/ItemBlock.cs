using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ItemBlock {
		[ProtoMember(1)] public int block_no;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public int type;
	}
}
