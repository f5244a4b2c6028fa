using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ACHIEVE_LIST; the server answers with ResAchieveList.
	[ProtoContract]
	public class ReqAchieveList {
	}
}
