using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResEventDungeonGiantBossBattleStatus {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
