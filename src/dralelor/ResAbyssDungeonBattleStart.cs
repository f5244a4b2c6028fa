using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_BATTLE_START, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonBattleStart {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int critical_start_pos;
		[ProtoMember(2)] public int double_start_pos;
		[ProtoMember(3)] public int evade_start_pos;
		[ProtoMember(4)] public ResultCode result;
		[ProtoMember(5)] public int skill_learn_start_pos;
	}
}
