/*
 * Holds a decoded item-enchant reply: the item and material serials, the new level, bonus values,
 * the gold left, a success flag and a result code.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_ITEM_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResItemEnchant {
		public enum ResultCode {
			Success = 0,
			UnknownError = 1,
			NoItemTable = 2,
			NotEnoughGold = 3,
			NoMoreLevelTable = 4,
			NoItem = 5,
			NoMaterialItem = 6,
			NotEnchantable = 7,
		}

		[ProtoMember(1)] public long bonus;
		[ProtoMember(2)] public long bonus_grade;
		[ProtoMember(3)] public int current_gold;
		/// <summary>
		/// Decoded apart from result, so the two can be read separately; if the field is absent it
		/// stays false.
		/// </summary>
		[ProtoMember(4)] public bool is_succ;
		[ProtoMember(5)] public long item_sn;
		[ProtoMember(6)] public int level;
		[ProtoMember(7)] public long resource_item_sn;
		[ProtoMember(8)] public ResultCode result;
	}
}
