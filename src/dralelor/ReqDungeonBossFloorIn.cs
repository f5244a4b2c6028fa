using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonBossFloorIn {
		[ProtoMember(1)] public long assist_user_sn;
		[ProtoMember(2)] public int boss_code;
	}
}
