/*
 * Holds a decoded friend-list reply, with fields keyed by their ProtoMember numbers: the friends,
 * a result code, the tab the list belongs to, and two counters.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendList {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR = 1,
			ERR_UNKNOWN = 2,
			ERR_TABLE = 3,
		}

		[ProtoMember(1)] public int delete_frined_count;
		/// <summary>
		/// Starts as an empty list, so a reply with no friends leaves it empty instead of null.
		/// </summary>
		[ProtoMember(2)] public List<FriendUserSimple> friends = new List<FriendUserSimple>();
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int send_dp_count;
		[ProtoMember(5)] public eFriendTab tab;
	}
}
