using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class AbyssDungeonInfo {
		[ProtoMember(1)] public int able_count;
		[ProtoMember(2)] public List<int> week_list = new List<int>();
	}
}
