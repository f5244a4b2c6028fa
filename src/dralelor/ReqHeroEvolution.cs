using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_EVOLUTION; the server answers with ResHeroEvolution.
	[ProtoContract]
	public class ReqHeroEvolution {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public List<long> material_hero_sn = new List<long>();
	}
}
