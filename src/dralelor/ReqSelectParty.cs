using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSelectParty {
		[ProtoMember(1)] public int party_no;
	}
}
