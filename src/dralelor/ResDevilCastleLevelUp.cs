using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDevilCastleLevelUp {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotEnoughGold = 3,
			MaxLevelUp = 4,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
