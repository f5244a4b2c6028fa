using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonBlockOpen {
		[ProtoMember(1)] public int click_block_no;
	}
}
