using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_SET_PARTY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSetParty {
		[ProtoMember(1)] public List<HeroSimpleParty> info = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int result;
	}
}
