using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResSuperBossUseSkill {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
