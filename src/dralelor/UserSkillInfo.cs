using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class UserSkillInfo {
		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public int count;
	}
}
