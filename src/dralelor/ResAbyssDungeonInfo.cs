using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonInfo {
		[ProtoMember(1)] public AbyssDungeonInfo info;
	}
}
