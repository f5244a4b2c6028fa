using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_SKILL_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserSkillList {
		[ProtoMember(1)] public List<UserSkillInfo> info = new List<UserSkillInfo>();
	}
}
