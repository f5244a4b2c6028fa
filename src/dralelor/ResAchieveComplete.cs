using ProtoBuf;

namespace dralelor {
	// Response message RES_ACHIEVE_COMPLETE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAchieveComplete {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public AchieveSimple achieve;
		[ProtoMember(2)] public ResultCode result;
	}
}
