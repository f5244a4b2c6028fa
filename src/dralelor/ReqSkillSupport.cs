using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SKILL_SUPPORT; the server answers with ResSkillSupport.
	[ProtoContract]
	public class ReqSkillSupport {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long supporter_sn;
	}
}
