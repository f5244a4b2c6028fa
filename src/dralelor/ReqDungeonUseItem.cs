using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_USE_ITEM; the server answers with ResDungeonUseItem.
	[ProtoContract]
	public class ReqDungeonUseItem {
		[ProtoMember(1)] public eDungeonUseItemType type;
	}
}
