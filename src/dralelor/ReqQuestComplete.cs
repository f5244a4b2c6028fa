using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_QUEST_COMPLETE; the server answers with ResQuestComplete.
	[ProtoContract]
	public class ReqQuestComplete {
		[ProtoMember(1)] public int quest_seq;
		[ProtoMember(2)] public long quest_sn;
	}
}
