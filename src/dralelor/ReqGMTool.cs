using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GM_TOOL; the server answers with ResGMTool.
	[ProtoContract]
	public class ReqGMTool {
		[ProtoMember(1)] public int give_code;
		[ProtoMember(2)] public int give_count;
		[ProtoMember(3)] public eGMGiveType give_type;
		[ProtoMember(4)] public string message;
		[ProtoMember(5)] public string to_user_nick;
		[ProtoMember(6)] public eGMToolType tool_type;
	}
}
