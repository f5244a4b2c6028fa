using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_MEMBER_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonMemberStatus {
		public enum ResultCode {
			TABLE_ERROR = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
