using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGMCommand {
		[ProtoMember(1)] public string command;
	}
}
