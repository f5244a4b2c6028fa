using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_LEVEL_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroLevelUp {
		// NONE is the success UIHeroExpComposeMgr tests; SUCCESS the one the log handler tests.
		public enum ResultCode {
			SUCCESS = 0,
			NONE = 0,
			ERROR = 1,
			KEY_DIFFERENTERROR = 2,
			RESOURCE_NOTENOUGH = 3,
			MAX_LEVEL = 4,
		}

		[ProtoMember(1)] public int currentExp;
		[ProtoMember(2)] public int currentGold;
		[ProtoMember(3)] public int current_cash;
		[ProtoMember(4)] public Stat current_stat;
		[ProtoMember(5)] public long hero_sn;
		[ProtoMember(6)] public bool is_max_level;
		[ProtoMember(7)] public int level;
		[ProtoMember(8)] public List<long> resource_hero_sn = new List<long>();
		[ProtoMember(9)] public ResultCode result;
		[ProtoMember(10)] public int spendGold;
		[ProtoMember(11)] public Stat up_stat;
	}
}
