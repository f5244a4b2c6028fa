using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroEnchant {
		[ProtoMember(1)] public int enchant_stone_index;
		[ProtoMember(2)] public long hero_sn;
	}
}
