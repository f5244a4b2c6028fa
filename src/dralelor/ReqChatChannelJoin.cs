using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChatChannelJoin {
		[ProtoMember(1)] public string channel;
		[ProtoMember(2)] public string language;
	}
}
