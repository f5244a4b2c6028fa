using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventList {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE_INFO = 2,
		}

		[ProtoMember(1)] public List<EventInfo> event_list = new List<EventInfo>();
		[ProtoMember(2)] public EventNoticeInfo event_notice;
		[ProtoMember(3)] public ResultCode result;
	}
}
