using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroLevelUp {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public List<long> resource_hero_sn = new List<long>();
	}
}
