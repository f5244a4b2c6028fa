using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChangeEtherElement {
		[ProtoMember(1)] public eElement element;
		[ProtoMember(2)] public long hero_sn;
	}
}
