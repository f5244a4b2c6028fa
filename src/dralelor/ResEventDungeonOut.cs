using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_OUT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonOut {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
