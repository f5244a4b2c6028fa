using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FIND_FRIEND, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFindFriend {
		public enum ResultCode {
			SUCCESS = 0,
			OK = SUCCESS,
			UNKOWN = 2,
			TABLE_NOT_FOUND = 3,
			NOT_FOUND = 4,
			ERROR = 5,
			TBL_ERR = 6,
			NOT_FOUND_FRIEND = 7,
		}

		[ProtoMember(1)] public bool is_recommand;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public List<FriendUserSimple> simple = new List<FriendUserSimple>();
	}
}
