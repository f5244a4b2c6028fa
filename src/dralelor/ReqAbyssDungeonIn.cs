using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_IN; the server answers with ResAbyssDungeonIn.
	[ProtoContract]
	public class ReqAbyssDungeonIn {
		[ProtoMember(1)] public int temp;
	}
}
