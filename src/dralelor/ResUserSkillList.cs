using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResUserSkillList {
		[ProtoMember(1)] public List<UserSkillInfo> info = new List<UserSkillInfo>();
	}
}
