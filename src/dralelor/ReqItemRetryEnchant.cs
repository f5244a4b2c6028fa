using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ITEM_RETRY_ENCHANT; the server answers with ResItemRetryEnchant.
	[ProtoContract]
	public class ReqItemRetryEnchant {
		[ProtoMember(1)] public long item_sn;
	}
}
