using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResHeroLevelUp {
		public enum ResultCode {
			SUCCESS = 0,
			NONE = 1,
			ERROR = 2,
			KEY_DIFFERENTERROR = 3,
			RESOURCE_NOTENOUGH = 4,
			MAX_LEVEL = 5,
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
