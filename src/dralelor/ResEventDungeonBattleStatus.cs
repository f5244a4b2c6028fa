using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResEventDungeonBattleStatus {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
			EVENT_DUNGEON_NOT_FOUND = 3,
			EVENT_DUNGEON_USER_NOT_FOUND = 4,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
