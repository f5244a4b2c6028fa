using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_QUEST_REWARD; the server answers with ResQuestReward.
	[ProtoContract]
	public class ReqQuestReward {
		[ProtoMember(1)] public int quest_seq;
		[ProtoMember(2)] public long quest_sn;
	}
}
