using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResPvPUseSkill {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
