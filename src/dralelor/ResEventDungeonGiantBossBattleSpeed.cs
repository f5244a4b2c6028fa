using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResEventDungeonGiantBossBattleSpeed {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public float speed;
	}
}
