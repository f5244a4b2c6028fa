using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResPostCount {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public ResultCode result;
	}
}
