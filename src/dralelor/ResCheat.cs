using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResCheat {
		public enum ResultCode {
			eResult_OK = 0,
			eResult_UnknownProblem = 1,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public eCheat type;
		[ProtoMember(3)] public int value;
	}
}
