using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDevilCastleSetParty {
		[ProtoMember(1)] public List<DevilCastleParty> list = new List<DevilCastleParty>();
	}
}
