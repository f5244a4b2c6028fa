using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ASSIST_LIST; the server answers with ResAssistList.
	[ProtoContract]
	public class ReqAssistList {
		[ProtoMember(1)] public global::eTowerType tower_type;
	}
}
