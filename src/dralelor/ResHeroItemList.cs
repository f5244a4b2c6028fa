using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_ITEM_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroItemList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<HeroItem> hero_item = new List<HeroItem>();
		[ProtoMember(2)] public ResultCode result;
	}
}
