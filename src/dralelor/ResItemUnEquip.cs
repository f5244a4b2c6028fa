using ProtoBuf;

namespace dralelor {
	// Response message RES_ITEM_UNEQUIP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResItemUnEquip {
		public enum ResultCode {
			SUCCESS = 0,
			Success = 1,
			UnknownError = 2,
		}

		[ProtoMember(1)] public int equip_item_sn;
		[ProtoMember(2)] public bool is_new_item;
		[ProtoMember(3)] public EquipItem new_item;
		[ProtoMember(4)] public ResultCode result;
		[ProtoMember(5)] public global::eEquipSlotType slot;
		[ProtoMember(6)] public long unequip_item_sn;
	}
}
