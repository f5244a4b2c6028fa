using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public long server_time;
	}
}
