/*
 * Holds a decoded reply describing one friend party: its number, its member heroes and a result
 * code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_PARTY_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendPartyInfo {
		public enum ResultCode {
			SUCCESS = 0,
			/// <summary>
			/// OK is a second name for SUCCESS, and both are 0, so a test against either name
			/// matches the same decoded value.
			/// </summary>
			OK = SUCCESS,
			UNKOWN = 2,
			NOT_FOUND = 3,
			USER_NOT_FOUND = 4,
			PARTYNO_NOT_FOUND = 5,
			FAIL = 6,
			ERR_FRIEND_NOT_FOUND = 7,
			ERR_INVALID_DATA = 8,
			ERR_PARTY_NOT_FOUND = 9,
		}

		[ProtoMember(1)] public List<HeroSimpleParty> member = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int party_no;
		[ProtoMember(3)] public ResultCode result;
	}
}
