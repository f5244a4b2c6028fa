/*
 * One login event reward slot: item type, index and count, a value, the receive time and an
 * is_receive flag.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class LoginEventInfo {
		[ProtoMember(1)] public bool is_receive;
		[ProtoMember(2)] public int item_count;
		[ProtoMember(3)] public int item_index;
		[ProtoMember(4)] public int item_type;
		[ProtoMember(5)] public long receive_time;
		[ProtoMember(6)] public int value;
	}
}
