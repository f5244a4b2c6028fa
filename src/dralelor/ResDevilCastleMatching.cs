using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDevilCastleMatching {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotFound = 3,
			NotEnoughResource = 4,
			AlreadyAttacked = 5,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
