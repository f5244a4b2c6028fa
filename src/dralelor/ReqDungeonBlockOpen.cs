using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BLOCK_OPEN; the server answers with ResDungeonBlockOpen.
	[ProtoContract]
	public class ReqDungeonBlockOpen {
		[ProtoMember(1)] public int click_block_no;
	}
}
