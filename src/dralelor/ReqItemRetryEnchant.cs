using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqItemRetryEnchant {
		[ProtoMember(1)] public long item_sn;
	}
}
