using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_SEASON_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPSeasonReward {
		public enum ResultCode {
			OK = 0,
			UNKOWN = 1,
			TABLE_NOT_FOUND = 2,
			NOT_TIME = 3,
			ALREADY_RECEIVED = 4,
		}

		[ProtoMember(1)] public int preRS;
		[ProtoMember(2)] public ResultCode result;
	}
}
