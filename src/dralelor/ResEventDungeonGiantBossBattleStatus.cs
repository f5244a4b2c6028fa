using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_STATUS, decoded from the bytes of a response.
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
