using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_ITEM_USE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroItemUse {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public Hero hero;
		[ProtoMember(2)] public ResultCode result;
	}
}
