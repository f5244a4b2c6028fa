using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDevilCastleBattleEnd {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
			ALREADY_REWARDED = 3,
		}

		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public ResultCode result;
	}
}
