using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_INVENTORY_ITEM_USE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResInventoryItemUse {
		// Success is the success PanelMainHeroMgr tests; SUCCESS the name the server answers with.
		public enum ResultCode {
			SUCCESS = 0,
			Success = 0,
			Fail_Exception = 2,
			Fail_Invalide_Data = 3,
			Fail_Not_For_Function = 4,
			Fail_Hero_Level_MAX = 5,
			Fail_Lack = 6,
			Fail_Hero_Slot_MAX = 7,
			Fail_Hero_Current_Not_Found = 8,
			Fail_Hero_Not_Found = 9,
			Fail_HERO_Level = 10,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_hero_slot;
		[ProtoMember(3)] public int gain_cash;
		[ProtoMember(4)] public Hero hero;
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public List<Item> use_item = new List<Item>();
	}
}
