using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResHeroItemList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<HeroItem> hero_item = new List<HeroItem>();
		[ProtoMember(2)] public ResultCode result;
	}
}
