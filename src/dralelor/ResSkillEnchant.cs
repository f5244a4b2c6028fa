/*
 * Decodes the reply to a skill enchant. It carries the hero and slot, the resulting enchant level,
 * and each resource as a current balance beside a matching spend field.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_SKILL_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSkillEnchant {
		public enum ResultCode {
			/// <summary>
			/// SUCCESS is 0, the field's default, so a reply with no result field decodes as
			/// success.
			/// </summary>
			SUCCESS = 0,
			ERR_NOT_FOUND = 1,
			ERR_DB = 2,
			ERR_HERO = 3,
			ERR_SLOT = 4,
			ERR_MAX = 5,
			ERR_GOLD = 6,
			ERR_HERO_ = 7,
			ERR_MAX_SKILL_ENCHANT_LEVEL = 8,
		}

		[ProtoMember(1)] public int current_element;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public int current_sp;
		/// <summary>
		/// hero_sn is tag 4. As a varint its key byte is (4 &lt;&lt; 3) | 0 = 32, and as a long it
		/// holds values past int's range.
		/// </summary>
		[ProtoMember(4)] public long hero_sn;
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public int skill_enchant_level;
		[ProtoMember(7)] public int skill_slot;
		[ProtoMember(8)] public int spend_element;
		[ProtoMember(9)] public int spend_element_type;
		[ProtoMember(10)] public int spend_gold;
		[ProtoMember(11)] public int spend_sp;
	}
}
