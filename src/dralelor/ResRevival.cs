using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResRevival {
		public enum ResultCode {
			OK = 0,
			SUCCEEDED = 1,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int spend_cash;
	}
}
