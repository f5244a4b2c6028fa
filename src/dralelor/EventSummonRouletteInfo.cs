/*
 * One roulette entry with sn, title, text, image and an is_base flag; OnlyRouletteInfo holds a
 * list of these.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventSummonRouletteInfo {
		[ProtoMember(1)] public long sn;
		[ProtoMember(2)] public string text;
		[ProtoMember(3)] public string title;
		[ProtoMember(4)] public string image;
		[ProtoMember(5)] public bool is_base;
	}
}
