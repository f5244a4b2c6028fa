using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonBossFloorIn {
		[ProtoMember(1)] public ResDungeonBossFloorIn.ResultCode result;
	}
}
