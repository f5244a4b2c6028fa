using ProtoBuf;

namespace dralelor {
	// Response message RES_CHANGE_FORMATION, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChangeFormation {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int formation;
		[ProtoMember(2)] public int hero_sn;
		[ProtoMember(3)] public ResultCode result;
	}
}
