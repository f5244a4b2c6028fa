using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResChatChannelJoin {
		[ProtoMember(1)] public string channel;
	}
}
