using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_SPEED, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonGiantBossBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public float speed;
	}
}
