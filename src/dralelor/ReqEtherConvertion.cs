using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEtherConvertion {
		[ProtoMember(1)] public long hero_sn;
	}
}
