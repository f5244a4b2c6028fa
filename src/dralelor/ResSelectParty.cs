using ProtoBuf;

namespace dralelor {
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
