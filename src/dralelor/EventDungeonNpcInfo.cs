/*
 * NPC entry of an event dungeon, keyed by sn, with message text, two image names, a need_pt value
 * and one reward given as type, index and count.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonNpcInfo {
		[ProtoMember(1)] public string message;
		[ProtoMember(2)] public int need_pt;
		[ProtoMember(3)] public string npc_image;
		[ProtoMember(4)] public string reaction_image;
		[ProtoMember(5)] public int reward_count;
		[ProtoMember(6)] public int reward_index;
		[ProtoMember(7)] public int reward_type;
		[ProtoMember(8)] public long sn;
	}
}
