using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSkillSupport {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long supporter_sn;
	}
}
