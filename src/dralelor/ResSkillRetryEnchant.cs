/*
 * Decodes the reply to a retried skill enchant: the hero and slot, the enchant level with its
 * bonus and bonus grade, and a cash balance, which is the only balance it carries.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_SKILL_RETRY_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSkillRetryEnchant {
		public enum ResultCode {
			SUCCESS = 0,
			ERR_NOT_FOUND = 1,
			ERR_DB = 2,
			ERR_HERO = 3,
			ERR_SLOT = 4,
			ERR_CASH = 5,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int skill_enchant_bonus;
		[ProtoMember(5)] public int skill_enchant_bonus_grade;
		[ProtoMember(6)] public int skill_enchant_level;
		[ProtoMember(7)] public int skill_slot;
	}
}
