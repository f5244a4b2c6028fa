using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_SKILL_RESET; the server answers with ResUserSkillReset.
	[ProtoContract]
	public class ReqUserSkillReset {
	}
}
