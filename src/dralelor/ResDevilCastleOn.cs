using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_ON, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleOn {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotEnoughResource = 3,
		}

		[ProtoMember(1)] public long end_time;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public long start_time;
	}
}
