using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BOSS_FLOOR_IN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBossFloorIn {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
