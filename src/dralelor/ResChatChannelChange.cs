using ProtoBuf;

namespace dralelor {
	// Response message RES_CHAT_CHANNEL_CHANGE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChatChannelChange {
		[ProtoMember(1)] public string new_channel;
		[ProtoMember(2)] public string prev_channel;
	}
}
