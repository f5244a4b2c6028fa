using ProtoBuf;

namespace dralelor {
	// Response message RES_REVIVAL, decoded from the bytes of a response.
	[ProtoContract]
	public class ResRevival {
		// BattleNetWork tests OK and NewBattleManager SUCCEEDED for the same success.
		public enum ResultCode {
			OK = 0,
			SUCCEEDED = 0,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int spend_cash;
	}
}
