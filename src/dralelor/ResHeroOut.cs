using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_OUT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroOut {
		public enum ResultCode {
			Success = 0,
			Unknown = 1,
			ErrorParamJson = 2,
			ErrorParamHeroSn = 3,
			Fail_Exception = 4,
			Fail_Invalide_Data = 5,
			Fail_Hero_Not_Found = 6,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public int gain_gold;
		[ProtoMember(3)] public long hero_sn;
		[ProtoMember(4)] public ResultCode result;
	}
}
