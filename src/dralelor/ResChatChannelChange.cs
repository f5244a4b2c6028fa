using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResChatChannelChange {
		[ProtoMember(1)] public string new_channel;
		[ProtoMember(2)] public int prev_channel;
	}
}
