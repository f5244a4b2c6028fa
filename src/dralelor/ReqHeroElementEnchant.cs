using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_ELEMENT_ENCHANT; the server answers with ResHeroElementEnchant.
	[ProtoContract]
	public class ReqHeroElementEnchant {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long material_hero_sn;
	}
}
