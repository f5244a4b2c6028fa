using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_INVENTORY_LIST; the server answers with ResInventoryList.
	[ProtoContract]
	public class ReqInventoryList {
		[ProtoMember(1)] public int temp;
	}
}
