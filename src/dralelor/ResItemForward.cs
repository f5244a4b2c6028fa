/*
 * Holds a decoded item-forward reply between two heroes: the source and target hero serials, a
 * slot for each, the cash and gold left, and a result code.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_ITEM_FORWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResItemForward {
		public enum ResultCode {
			Success = 0,
			UnknownError = 1,
			NoTable = 2,
			NotEnoughCash = 3,
			NotRetryEnchantable = 4,
			NoHero = 5,
			NoTargetHero = 6,
			NotEnoughGold = 7,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public ResultCode result;
		/// <summary>
		/// global:: resolves eEquipSlotType from the global namespace, not from any type of that
		/// name inside dralelor.
		/// </summary>
		[ProtoMember(4)] public global::eEquipSlotType slot;
		[ProtoMember(5)] public long source_hero_sn;
		[ProtoMember(6)] public long target_hero_sn;
		[ProtoMember(7)] public global::eEquipSlotType target_slot;
	}
}
