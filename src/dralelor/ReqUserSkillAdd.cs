using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqUserSkillAdd {
		[ProtoMember(1)] public int code;
	}
}
