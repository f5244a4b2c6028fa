/*
 * Holds a decoded equip-slot-opening reply: the hero and material hero serials, the slot number,
 * the gold left and a result code.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_OPEN_EQUIP_SLOT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResOpenEquipSlot {
		public enum ResultCode {
			Success = 0,
			Fail_Exception = 1,
			Fail_Invalide_Data = 2,
			Fail_Slot_Not_Found = 3,
			/// <summary>
			/// Fail_SLot_Already_Open is 4 and Fail_Already_Open is 9, so a check against one name
			/// does not match the other.
			/// </summary>
			Fail_SLot_Already_Open = 4,
			Fail_Hero_Not_Open_Slot = 5,
			Fail_Hero_Not_Found = 6,
			Fail_Hero_Material_Not_Found = 7,
			Fail_Gold_Lack = 8,
			Fail_Already_Open = 9,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public long material_hero_sn;
		[ProtoMember(4)] public ResultCode result;
		[ProtoMember(5)] public int slot;
	}
}
