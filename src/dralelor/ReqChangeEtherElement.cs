using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_ETHER_ELEMENT; the server answers with ResChangeEtherElement.
	[ProtoContract]
	public class ReqChangeEtherElement {
		[ProtoMember(1)] public global::eElement element;
		[ProtoMember(2)] public long hero_sn;
	}
}
