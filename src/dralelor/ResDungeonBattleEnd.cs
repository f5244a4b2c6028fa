using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BATTLE_END, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBattleEnd {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public ResultCode result;
	}
}
