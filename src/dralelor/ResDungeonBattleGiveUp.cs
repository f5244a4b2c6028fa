using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_BATTLE_GIVEUP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonBattleGiveUp {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int currentGold;
		[ProtoMember(2)] public int gainGold;
		[ProtoMember(3)] public ResultCode result;
	}
}
