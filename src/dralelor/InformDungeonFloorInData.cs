/*
 * Server-pushed data for entering a dungeon floor of an eTowerType: floor and sub-floor numbers,
 * dp spent, gold gained, hero states, item and monster blocks, treasure boxes, material codes and
 * a critical table.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Message the server sends unasked.
	[ProtoContract]
	public class InformDungeonFloorInData {
		/// <summary>
		/// All six lists start empty, so a list the server omits reads as empty rather than null.
		/// </summary>
		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public int floor;
		[ProtoMember(3)] public int gain_gold;
		[ProtoMember(4)] public List<HeroSimpleElement> hero = new List<HeroSimpleElement>();
		[ProtoMember(5)] public List<ItemBlock> item = new List<ItemBlock>();
		[ProtoMember(6)] public List<int> material = new List<int>();
		[ProtoMember(7)] public List<MonsterBlock> monster = new List<MonsterBlock>();
		[ProtoMember(8)] public int spend_dp;
		[ProtoMember(9)] public int sub_floor;
		[ProtoMember(10)] public List<TreasureBoxReward> treasure_box = new List<TreasureBoxReward>();
		[ProtoMember(11)] public eTowerType type;
	}
}
