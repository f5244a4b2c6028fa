/*
 * Holds a user's profile as the protocol sends it: level and exp, currencies, slot and party
 * limits, nickname and flags, and the id, user_no and sn fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class User {
		[ProtoMember(1)] public int exp;
		[ProtoMember(2)] public int gold;
		/// <summary>
		/// The string fields id, nick and user_no stay null when absent, unlike element, which
		/// starts as an empty list.
		/// </summary>
		[ProtoMember(3)] public string id;
		[ProtoMember(4)] public int max_party;
		[ProtoMember(5)] public int user_level;
		[ProtoMember(6)] public int bp;
		[ProtoMember(7)] public int cash;
		[ProtoMember(8)] public int dp;
		/// <summary>
		/// element is a repeated int. With protobuf-net's default, each value is written under its
		/// own key: (9 &lt;&lt; 3) | 0 = 72.
		/// </summary>
		[ProtoMember(9)] public List<int> element = new List<int>();
		[ProtoMember(10)] public bool is_nick_change;
		[ProtoMember(11)] public int max_floor;
		[ProtoMember(12)] public int max_hero_slot;
		[ProtoMember(13)] public int max_item_slot;
		[ProtoMember(14)] public string nick;
		[ProtoMember(15)] public int represent_hero;
		[ProtoMember(16)] public long sn;
		[ProtoMember(17)] public int sp;
		[ProtoMember(18)] public int tutorial_flag;
		[ProtoMember(19)] public string user_no;
	}
}
