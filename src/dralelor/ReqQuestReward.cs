using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqQuestReward {
		[ProtoMember(1)] public int quest_seq;
		[ProtoMember(2)] public long quest_sn;
	}
}
