using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResSummonBoss {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ReqDungeonBossFloorIn floor;
		[ProtoMember(2)] public ResultCode result;
	}
}
