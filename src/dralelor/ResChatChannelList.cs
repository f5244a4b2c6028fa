using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResChatChannelList {
		[ProtoMember(1)] public List<string> channels = new List<string>();
	}
}
