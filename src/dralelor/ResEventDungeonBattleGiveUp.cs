using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_BATTLE_GIVE_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonBattleGiveUp {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
