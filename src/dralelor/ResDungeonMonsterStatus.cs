using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_MONSTER_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonMonsterStatus {
		public enum ResultCode {
			TABLE_ERROR = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
