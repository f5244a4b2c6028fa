using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_QUEST_ACCEPT; the server answers with ResQuestAccept.
	[ProtoContract]
	public class ReqQuestAccept {
		[ProtoMember(1)] public int quest_code;
	}
}
