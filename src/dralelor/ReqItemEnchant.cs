using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqItemEnchant {
		[ProtoMember(1)] public long item_sn;
		[ProtoMember(2)] public long resource_item_sn;
	}
}
