/*
 * Decodes a user level-up reply: the new level and exp, the add_max fields beside the current_max
 * values, and cash and gold balances with the amounts gained.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_LEVEL_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserLevelUp {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int add_max_bp;
		[ProtoMember(2)] public int add_max_dp;
		[ProtoMember(3)] public int current_bp;
		[ProtoMember(4)] public int current_cash;
		[ProtoMember(5)] public int current_dp;
		[ProtoMember(6)] public int current_gold;
		[ProtoMember(7)] public int current_max_bp;
		[ProtoMember(8)] public int current_max_dp;
		[ProtoMember(9)] public int exp;
		[ProtoMember(10)] public int gain_cash;
		[ProtoMember(11)] public int gain_gold;
		[ProtoMember(12)] public int level;
		/// <summary>
		/// result is tag 13. protobuf-net matches fields by tag, so a field's place in the class
		/// does not affect decoding.
		/// </summary>
		[ProtoMember(13)] public ResultCode result;
	}
}
