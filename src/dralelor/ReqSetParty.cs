using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSetParty {
		[ProtoMember(1)] public List<HeroSimpleParty> info = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int party_no;
	}
}
