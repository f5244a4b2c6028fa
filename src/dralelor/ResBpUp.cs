using ProtoBuf;

namespace dralelor {
	// Response message RES_BP_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResBpUp {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int add_bp;
		[ProtoMember(2)] public int current_bp;
		[ProtoMember(3)] public ResultCode result;
	}
}
