using ProtoBuf;

namespace dralelor {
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
