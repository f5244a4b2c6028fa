/*
 * Holds a decoded hero-enchant reply: the hero's serial, the enchant point, stone and gold counts
 * after the attempt, the grade, and a result code.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroEnchant {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			ERR_ENCHANT_TABLE = 2,
			ERR_ENCHANT_MAX = 3,
			ERR_NO_ENCHANT_STONE = 4,
			ERR_NO_GOLD = 5,
		}

		[ProtoMember(1)] public int current_enchant_point;
		[ProtoMember(2)] public int current_enchant_stone;
		[ProtoMember(3)] public int current_gold;
		[ProtoMember(4)] public int enchant_stone_index;
		[ProtoMember(5)] public int grade;
		[ProtoMember(6)] public long hero_sn;
		/// <summary>
		/// If the bytes carry no result, this keeps its default of 0, which reads as SUCCESS.
		/// </summary>
		[ProtoMember(7)] public ResultCode result;
	}
}
