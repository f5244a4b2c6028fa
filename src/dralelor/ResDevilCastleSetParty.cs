using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_SET_PARTY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleSetParty {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
