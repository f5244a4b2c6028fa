using ProtoBuf;

namespace dralelor {
	// Response message RES_ITEM_EQUIP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResItemEquip {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int equip_item_sn;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int slot;
	}
}
