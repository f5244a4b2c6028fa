using ProtoBuf;

namespace dralelor {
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
