using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_ELEMENT_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroElementEnchant {
		public enum ResultCode {
			SUCCESS = 0,
			ERR_DB = 1,
			ERR_NOT_ENOUGH_MONEY = 2,
		}

		[ProtoMember(1)] public int element_point;
		[ProtoMember(2)] public int hero_element_level;
		[ProtoMember(3)] public long hero_sn;
		[ProtoMember(4)] public long material_hero_sn;
		[ProtoMember(5)] public ResultCode result;
	}
}
