/*
 * One equipment piece with code, serial, enchant level and two long bonus values; Hero holds five
 * such slots.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EquipItem {
		[ProtoMember(1)] public long bonus;
		[ProtoMember(2)] public long bonus_grade;
		[ProtoMember(3)] public int code;
		[ProtoMember(4)] public int enchant_level;
		[ProtoMember(5)] public long sn;
	}
}
