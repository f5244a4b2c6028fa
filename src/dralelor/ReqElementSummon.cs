using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqElementSummon {
		[ProtoMember(1)] public List<eElement> element = new List<eElement>();
		[ProtoMember(2)] public bool is_free;
	}
}
