using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonBattlePause {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int gainGold;
		[ProtoMember(2)] public ResultCode result;
	}
}
