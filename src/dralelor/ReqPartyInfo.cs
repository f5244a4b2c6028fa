using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPartyInfo {
		[ProtoMember(1)] public int party_no;
	}
}
