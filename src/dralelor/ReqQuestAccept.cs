using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqQuestAccept {
		[ProtoMember(1)] public int quest_code;
	}
}
