using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDungeonUseItem {
		[ProtoMember(1)] public int result;
	}
}
