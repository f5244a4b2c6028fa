using ProtoBuf;

namespace dralelor {
	// Response message RES_CHAT_CHANNEL_JOIN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChatChannelJoin {
		[ProtoMember(1)] public string channel;
	}
}
