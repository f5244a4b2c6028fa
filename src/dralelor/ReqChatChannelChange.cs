using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHAT_CHANNEL_CHANGE; the server answers with ResChatChannelChange.
	[ProtoContract]
	public class ReqChatChannelChange {
		[ProtoMember(1)] public string language;
		[ProtoMember(2)] public string new_channel;
	}
}
