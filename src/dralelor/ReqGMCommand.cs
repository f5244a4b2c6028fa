using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GM_COMMAND; the server answers with ResGMCommand.
	[ProtoContract]
	public class ReqGMCommand {
		[ProtoMember(1)] public string command;
	}
}
