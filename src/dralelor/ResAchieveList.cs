using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ACHIEVE_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAchieveList {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public List<AchieveSimple> achieve = new List<AchieveSimple>();
		[ProtoMember(2)] public ResultCode result;
	}
}
