/*
 * One inventory item with code, serial, stack count, enchant level and enchant exp.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Item {
		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public int enchant_exp;
		[ProtoMember(4)] public int enchant_level;
		[ProtoMember(5)] public long sn;
	}
}
