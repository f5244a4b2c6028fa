using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChatChannelChange {
		[ProtoMember(1)] public string language;
		[ProtoMember(2)] public string new_channel;
	}
}
