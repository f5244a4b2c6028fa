using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ENCHANT; the server answers with ResEnchant.
	[ProtoContract]
	public class ReqEnchant {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public bool is_cash;
		[ProtoMember(3)] public long item_sn;
		[ProtoMember(4)] public eEquipSlot slot;
	}
}
