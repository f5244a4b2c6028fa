using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_BATTLE_SPEED, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public float speed;
	}
}
