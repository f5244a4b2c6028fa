/*
 * Describes one treasure box: its block_no, box type and id, and the list of Reward entries it
 * gives.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class TreasureBoxReward {
		[ProtoMember(1)] public int block_no;
		[ProtoMember(2)] public eTreasureBoxType box_type;
		[ProtoMember(3)] public int id;
		[ProtoMember(4)] public List<Reward> reward = new List<Reward>();
	}
}
