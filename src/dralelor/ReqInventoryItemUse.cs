using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqInventoryItemUse {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long item_sn;
	}
}
