using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_OUT_GROUP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroOutGroup {
		public enum ResultCode {
			Success = 0,
			Unknown = 1,
			ErrorParamJson = 2,
			ErrorParamHeroSn = 3,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public int gain_gold;
		[ProtoMember(3)] public List<long> hero_sn = new List<long>();
		[ProtoMember(4)] public ResultCode result;
	}
}
