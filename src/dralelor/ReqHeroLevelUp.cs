using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_LEVEL_UP; the server answers with ResHeroLevelUp.
	[ProtoContract]
	public class ReqHeroLevelUp {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public List<long> resource_hero_sn = new List<long>();
	}
}
