using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_USE_ITEM, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonUseItem {
		[ProtoMember(1)] public int result;
	}
}
