using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChatChannelList {
		[ProtoMember(1)] public string language;
	}
}
