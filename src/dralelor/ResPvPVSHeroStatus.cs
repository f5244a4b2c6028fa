using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_VS_HERO_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPVSHeroStatus {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
