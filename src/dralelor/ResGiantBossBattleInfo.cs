using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResGiantBossBattleInfo {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int monster;
		[ProtoMember(2)] public int phase;
		[ProtoMember(3)] public ResultCode result;
	}
}
