using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResSuperBossMonsterStatus {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
