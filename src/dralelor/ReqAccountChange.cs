using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAccountChange {
		[ProtoMember(1)] public string id;
	}
}
