using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResItemUnEquip {
		public enum ResultCode {
			SUCCESS = 0,
			Success = 1,
			UnknownError = 2,
		}

		[ProtoMember(1)] public int equip_item_sn;
		[ProtoMember(2)] public bool is_new_item;
		[ProtoMember(3)] public ReqUserSkillAdd new_item;
		[ProtoMember(4)] public ResultCode result;
		[ProtoMember(5)] public eEquipSlotType slot;
		[ProtoMember(6)] public long unequip_item_sn;
	}
}
