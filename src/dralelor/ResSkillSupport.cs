using ProtoBuf;

namespace dralelor {
	// Response message RES_SKILL_SUPPORT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSkillSupport {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int hero_sn;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int skill_code;
		[ProtoMember(4)] public int supporter_sn;
	}
}
