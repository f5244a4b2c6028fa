using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAbyssDungeonIn {
		[ProtoMember(1)] public int temp;
	}
}
