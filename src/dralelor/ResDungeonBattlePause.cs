using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BATTLE_PAUSE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBattlePause {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int gainGold;
		[ProtoMember(2)] public ResultCode result;
	}
}
