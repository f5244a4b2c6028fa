using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_BATTLE_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonBattleStatus {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_hack_user;
		[ProtoMember(2)] public ResultCode result;
	}
}
