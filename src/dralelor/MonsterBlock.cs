/*
 * One block holding a leader_monster int and a list of sub_monsters ints, identified by block_no.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class MonsterBlock {
		[ProtoMember(1)] public int block_no;
		[ProtoMember(2)] public int leader_monster;
		[ProtoMember(3)] public List<int> sub_monsters = new List<int>();
	}
}
