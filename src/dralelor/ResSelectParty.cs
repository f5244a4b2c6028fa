using ProtoBuf;

namespace dralelor {
	// Response message RES_SELECT_PARTY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSelectParty {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
		}

		[ProtoMember(1)] public int party_no;
		[ProtoMember(2)] public ResultCode result;
	}
}
