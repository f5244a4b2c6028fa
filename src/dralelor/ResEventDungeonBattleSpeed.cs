using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResEventDungeonBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public float speed;
	}
}
