using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResHeroLevelUpGroup {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<HeroLevelUpSimple> hero = new List<HeroLevelUpSimple>();
		[ProtoMember(2)] public ResultCode result;
	}
}
