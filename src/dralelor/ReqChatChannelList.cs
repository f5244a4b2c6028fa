using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHAT_CHANNEL_LIST; the server answers with ResChatChannelList.
	[ProtoContract]
	public class ReqChatChannelList {
		[ProtoMember(1)] public string language;
	}
}
