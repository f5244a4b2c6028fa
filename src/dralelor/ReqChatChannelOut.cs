using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHAT_CHANNEL_OUT; the server answers with ResChatChannelOut.
	[ProtoContract]
	public class ReqChatChannelOut {
		[ProtoMember(1)] public string language;
	}
}
