using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonUseItem {
		[ProtoMember(1)] public eDungeonUseItemType type;
	}
}
