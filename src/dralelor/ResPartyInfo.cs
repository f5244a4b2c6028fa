using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResPartyInfo {
		[ProtoMember(1)] public List<HeroSimpleParty> member = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int party_no;
		[ProtoMember(3)] public int result;
	}
}
