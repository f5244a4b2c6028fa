using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHAT_CHANNEL_JOIN; the server answers with ResChatChannelJoin.
	[ProtoContract]
	public class ReqChatChannelJoin {
		[ProtoMember(1)] public string channel;
		[ProtoMember(2)] public string language;
	}
}
