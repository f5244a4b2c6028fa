using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_SKILL_ADD; the server answers with ResUserSkillAdd.
	[ProtoContract]
	public class ReqUserSkillAdd {
		[ProtoMember(1)] public int code;
	}
}
