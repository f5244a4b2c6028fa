/*
 * Decodes the reply to learning a skill: the target hero and slot, learn_skill_index, a second
 * hero and slot in the resource fields, the enchant level and bonus, and cash and gold as balances
 * with spent amounts.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_SKILL_LEARN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSkillLearn {
		public enum ResultCode {
			/// <summary>
			/// SUCCESS is 0, the default, so a reply with no result field decodes as success.
			/// </summary>
			SUCCESS = 0,
			ERR_NOT_FOUND = 1,
			ERR_DB = 2,
			ERR_HERO = 3,
			ERR_SLOT = 4,
			ERR_HERO_ = 5,
			ERR_SLOT_ = 6,
			ERR_GOLD = 7,
			ERR_MATERIAL_EFFECT = 8,
			ERR_MATERIAL_ELEMENT = 9,
			ERR_REQUIRE_LEVEL = 10,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_gold;
		/// <summary>
		/// hero_sn and resource_hero_sn are the only longs here, so both hold values past int's
		/// range.
		/// </summary>
		[ProtoMember(3)] public long hero_sn;
		[ProtoMember(4)] public int learn_skill_index;
		[ProtoMember(5)] public long resource_hero_sn;
		[ProtoMember(6)] public int resource_skill_slot;
		[ProtoMember(7)] public ResultCode result;
		[ProtoMember(8)] public int skill_enchant_bonus;
		[ProtoMember(9)] public int skill_enchant_bonus_grade;
		[ProtoMember(10)] public int skill_enchant_level;
		[ProtoMember(11)] public int skill_slot;
		[ProtoMember(12)] public int spend_cash;
		[ProtoMember(13)] public int spend_gold;
	}
}
