using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAssistList {
		[ProtoMember(1)] public eTowerType tower_type;
	}
}
