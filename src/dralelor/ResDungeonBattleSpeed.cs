using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BATTLE_SPEED, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_speed_4x_expire;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public float speed;
	}
}
