/*
 * Holds the event dungeon battle start response. It has the same eight tags, names and field types
 * as ResDungeonBattleStart, so the two classes decode the same bytes alike.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_BATTLE_START, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonBattleStart {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int critical_start_pos;
		[ProtoMember(2)] public int double_start_pos;
		[ProtoMember(3)] public int evade_start_pos;
		[ProtoMember(4)] public int hero_block_no;
		/// <summary>
		/// monster is preset empty, so it is never null after decoding.
		/// </summary>
		[ProtoMember(5)] public List<Monster> monster = new List<Monster>();
		[ProtoMember(6)] public int monster_block_no;
		[ProtoMember(7)] public ResultCode result;
		[ProtoMember(8)] public int skill_learn_start_pos;
	}
}
