using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_RESTORE_MAP; the server answers with ResDungeonRestoreMap.
	[ProtoContract]
	public class ReqDungeonRestoreMap {
	}
}
