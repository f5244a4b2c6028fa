using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_PARTY_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastlePartyInfo {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
		}

		[ProtoMember(1)] public List<DevilCastleParty> party = new List<DevilCastleParty>();
		[ProtoMember(2)] public ResultCode result;
	}
}
