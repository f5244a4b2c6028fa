/*
 * Event description keyed by sn, with title, images, custom and prologue event names, a battle
 * count, the eEventType and the nested rank reward list.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventInfo {
		[ProtoMember(1)] public string custom_event;
		[ProtoMember(2)] public int custom_event_battle_count;
		[ProtoMember(3)] public string prologue_event;
		[ProtoMember(4)] public string pt_image;
		/// <summary>
		/// A nested message; when the sender omits it, this field stays null after deserialization.
		/// </summary>
		[ProtoMember(5)] public EventDungeonRankRewardList rank_reward_list;
		[ProtoMember(6)] public long sn;
		[ProtoMember(7)] public string title;
		[ProtoMember(8)] public string title_image;
		[ProtoMember(9)] public eEventType type;
	}
}
