/*
 * Holds a decoded friend-visit reply: the friend's serial, that friend's heroes, a party limit and
 * a result code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_VISIT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendVisit {
		public enum ResultCode {
			SUCCESS = 0,
			/// <summary>
			/// OK aliases SUCCESS at 0, so either name works in a success check.
			/// </summary>
			OK = SUCCESS,
			UNKOWN = 2,
			NOT_FOUND = 3,
			USER_NOT_FOUND = 4,
			FAIL = 5,
			ERR_FRIEND_NOT_FOUND = 6,
			ERR_INVALID_DATA = 7,
		}

		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public List<Hero> heros = new List<Hero>();
		[ProtoMember(3)] public int max_party;
		[ProtoMember(4)] public ResultCode result;
	}
}
