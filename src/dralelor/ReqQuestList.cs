using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_QUEST_LIST; the server answers with ResQuestList.
	[ProtoContract]
	public class ReqQuestList {
	}
}
