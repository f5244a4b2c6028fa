using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_LOGIN_EVENT_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResLoginEventList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public string backgroud_image;
		[ProtoMember(2)] public List<LoginEventInfo> list = new List<LoginEventInfo>();
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public string title;
		[ProtoMember(5)] public string title_image;
	}
}
