using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_HERO_OUT_GROUP; the server answers with ResHeroOutGroup.
	[ProtoContract]
	public class ReqHeroOutGroup {
		[ProtoMember(1)] public List<long> hero_sn = new List<long>();
	}
}
