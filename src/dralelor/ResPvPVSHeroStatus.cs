using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResPvPVSHeroStatus {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
