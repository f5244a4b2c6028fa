using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ASSIST_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAssistList {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public List<AssistSimple> assist = new List<AssistSimple>();
		[ProtoMember(2)] public ResultCode result;
	}
}
