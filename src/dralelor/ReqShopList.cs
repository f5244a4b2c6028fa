using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_LIST; the server answers with ResShopList.
	[ProtoContract]
	public class ReqShopList {
		[ProtoMember(1)] public int temp;
	}
}
