using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_BATTLE_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleBattleStatus {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
