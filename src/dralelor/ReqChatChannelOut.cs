using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChatChannelOut {
		[ProtoMember(1)] public string language;
	}
}
