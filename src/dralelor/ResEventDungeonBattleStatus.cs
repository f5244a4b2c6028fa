using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_BATTLE_STATUS, decoded from the bytes of a response.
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
