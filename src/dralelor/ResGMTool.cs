using ProtoBuf;

namespace dralelor {
	// Response message RES_GM_TOOL, decoded from the bytes of a response.
	[ProtoContract]
	public class ResGMTool {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int give_code;
		[ProtoMember(2)] public int give_count;
		[ProtoMember(3)] public int give_type;
		[ProtoMember(4)] public string message;
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public string to_user_nick;
		[ProtoMember(7)] public int tool_type;
	}
}
