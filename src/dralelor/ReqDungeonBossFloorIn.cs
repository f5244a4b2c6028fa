using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BOSS_FLOOR_IN; the server answers with ResDungeonBossFloorIn.
	[ProtoContract]
	public class ReqDungeonBossFloorIn {
		[ProtoMember(1)] public long assist_user_sn;
		[ProtoMember(2)] public int boss_code;
	}
}
