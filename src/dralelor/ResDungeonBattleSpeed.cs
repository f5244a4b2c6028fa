using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_speed_4x_expire;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public float speed;
	}
}
