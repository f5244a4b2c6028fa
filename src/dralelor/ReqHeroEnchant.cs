using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_ENCHANT; the server answers with ResHeroEnchant.
	[ProtoContract]
	public class ReqHeroEnchant {
		[ProtoMember(1)] public int enchant_stone_index;
		[ProtoMember(2)] public long hero_sn;
	}
}
