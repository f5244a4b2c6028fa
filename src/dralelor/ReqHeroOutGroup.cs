using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroOutGroup {
		[ProtoMember(1)] public List<long> hero_sn = new List<long>();
	}
}
