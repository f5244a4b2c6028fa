using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ELEMENT_SUMMON; the server answers with ResElementSummon.
	[ProtoContract]
	public class ReqElementSummon {
		[ProtoMember(1)] public List<eElement> element = new List<eElement>();
		[ProtoMember(2)] public bool is_free;
	}
}
