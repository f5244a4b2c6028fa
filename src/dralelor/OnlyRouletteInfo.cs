/*
 * Current roulette sn together with the list of available roulette entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class OnlyRouletteInfo {
		[ProtoMember(1)] public int current_roulette_sn;
		[ProtoMember(2)] public List<EventSummonRouletteInfo> roulette_list = new List<EventSummonRouletteInfo>();
	}
}
