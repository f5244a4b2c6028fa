using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_OUT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPOut {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
