using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_USE_SKILL, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossUseSkill {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
