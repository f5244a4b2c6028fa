using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqQuestList {
	}
}
