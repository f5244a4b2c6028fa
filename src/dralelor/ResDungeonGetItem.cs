using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonGetItem {
		[ProtoMember(1)] public int result;
	}
}
