using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class UserSkillInfo {
		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public int count;
	}
}
