// Stand-in of the game's server: the dungeon's requests (a floor's map and monsters, the battle's end,
// a revival, the floor's result); no rule of the real server is rebuilt.
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class DungeonChanges {
		/// <summary>Every floor is map 1 of the MapTile table; its monster tiles hold one monster each.</summary>
		public const int MapId = 1;
		public static readonly int[] MonsterBlocks = { 16, 19 };
		/// <summary>The first tile's monster (the map's leader, the key monster) is one the party can beat; the second one beats the party.</summary>
		public static readonly int[] MonsterHp = { 60, 50000 };
		public static readonly int[] MonsterAttack = { 8, 500 };

		/// <summary>The floor's map and its monsters, on the map's monster tiles.</summary>
		public static void FloorInNew(object request, object response, Account account) {
			ResDungeonFloorInNew res = (ResDungeonFloorInNew)response;
			res.map_id = MapId;
			foreach (int block in MonsterBlocks)
				res.monster.Add(new MonsterBlock { block_no = block, leader_monster = 1 });
			// The battle's rolls (critical, evade …) in 1..100, read in turn.
			System.Random random = new System.Random(res.floor);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
		}

		/// <summary>The battle on a monster tile: its one monster.</summary>
		public static void BattleStart(object request, object response, Account account) {
			ResDungeonBattleStart res = (ResDungeonBattleStart)response;
			int block = ((ReqDungeonBattleStart)request).monster_block_no;
			int strong = block == MonsterBlocks[1] ? 1 : 0;
			dralelor.Stat stat = new dralelor.Stat { hp = MonsterHp[strong], max_hp = MonsterHp[strong], attack = MonsterAttack[strong], defence = 2, attack_speed = 100 };
			res.monster.Add(new dralelor.Monster { code = 1, level = 1, grade = 1, stat_index = 1, propensity_index = 1, is_leader = true, stat = stat });
		}

		/// <summary>A lost battle continued: the revival's price in jewels (the client's constant) is spent.</summary>
		public static void Revival(object request, object response, Account account) {
			int cost = P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE;
			account.Add("cash", -cost);
			Responder.SetMember(response, "spend_cash", cost);
		}
	}
}
