using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonBattlePause {
	}
}
