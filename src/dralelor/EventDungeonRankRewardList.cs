/*
 * Wrapper carrying a list of rank reward rows, so EventInfo can hold them in one field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonRankRewardList {
		[ProtoMember(1)] public List<EventDungeonRankRewardInfo> list = new List<EventDungeonRankRewardInfo>();
	}
}
