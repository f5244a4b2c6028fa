using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_SKILL_LIST; the server answers with ResUserSkillList.
	[ProtoContract]
	public class ReqUserSkillList {
	}
}
