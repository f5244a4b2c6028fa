using ProtoBuf;

namespace dralelor {
	// Request message of the game protocol.
	[ProtoContract]
	public class ReqEventGiantDungeonBattleStatus {
	}
}
