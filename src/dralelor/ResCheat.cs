using ProtoBuf;

namespace dralelor {
	// Response message RES_CHEAT, decoded from the bytes of a response.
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
