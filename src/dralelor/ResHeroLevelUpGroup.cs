using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_LEVEL_UP_GROUP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroLevelUpGroup {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<HeroLevelUpSimple> hero = new List<HeroLevelUpSimple>();
		[ProtoMember(2)] public ResultCode result;
	}
}
