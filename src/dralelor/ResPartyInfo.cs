using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_PARTY_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPartyInfo {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<HeroSimpleParty> member = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int party_no;
		[ProtoMember(3)] public ResultCode result;
	}
}
