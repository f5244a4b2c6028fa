/*
 * A post entry from a sender (nick, hero and user sn) with a message, an attachment given by
 * add_type, add_code and add_count, an eGoodsActionSort, a value and long create and expire times.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Post {
		[ProtoMember(1)] public eGoodsActionSort action_sort;
		[ProtoMember(2)] public int add_code;
		[ProtoMember(3)] public int add_count;
		[ProtoMember(4)] public ePostAddType add_type;
		[ProtoMember(5)] public long expire_time;
		[ProtoMember(6)] public string message;
		[ProtoMember(7)] public int sender_hero;
		[ProtoMember(8)] public string sender_nick;
		[ProtoMember(9)] public long sender_user_sn;
		[ProtoMember(10)] public long sn;
		[ProtoMember(11)] public int value;
		/// <summary>
		/// create_time uses tag 12, after value; the order of tag numbers, not the order of fields,
		/// defines the wire layout.
		/// </summary>
		[ProtoMember(12)] public long create_time;
	}
}
