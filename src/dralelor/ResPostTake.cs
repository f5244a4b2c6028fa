/*
 * Holds a decoded reply for taking one post, identified by post_sn. The reply carries the
 * attachment type, code and count, and the updated counters and expiry times for boosts and fixed
 * charges. Any hero or item it grants comes in newHero and newItem.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_POST_TAKE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPostTake {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			NOT_FOUND_POST = 2,
			NOT_ENOUGH_HERO_SLOT = 3,
			NOT_ENOUGH_ITEM_SLOT = 4,
			POST_ERROR2 = 5,
			CHARGE_MAX_OVER = 6,
			NOT_CHARGE = 7,
			CP_MAX_OVER = 8,
		}

		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public int current_count;
		[ProtoMember(4)] public int current_save_dp;
		[ProtoMember(5)] public int exp_boost;
		[ProtoMember(6)] public long exp_boost_expire_time;
		[ProtoMember(7)] public int fixed_charge_count;
		[ProtoMember(8)] public long fixed_charge_expire_time;
		[ProtoMember(9)] public int gold_boost;
		[ProtoMember(10)] public long gold_boost_expire_time;
		[ProtoMember(11)] public bool is_nick_change;
		/// <summary>
		/// newHero and newItem have no initializer, so each stays null when the reply carries none.
		/// </summary>
		[ProtoMember(12)] public Hero newHero;
		[ProtoMember(13)] public Item newItem;
		[ProtoMember(14)] public long post_sn;
		[ProtoMember(15)] public ResultCode result;
		/// <summary>
		/// global:: resolves eLetterAttachType from the global namespace, not from inside dralelor.
		/// </summary>
		[ProtoMember(16)] public global::eLetterAttachType type;
	}
}
