using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_GET_ITEM, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonGetItem {
		[ProtoMember(1)] public int result;
	}
}
