using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_CHAT_CHANNEL_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChatChannelList {
		[ProtoMember(1)] public List<string> channels = new List<string>();
	}
}
