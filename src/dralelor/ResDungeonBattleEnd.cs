using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonBattleEnd {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public ResultCode result;
	}
}
