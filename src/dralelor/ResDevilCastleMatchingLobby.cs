using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDevilCastleMatchingLobby {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
