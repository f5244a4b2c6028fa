// Stand-in of the game's server: the dungeon's requests (a floor's map and monsters, the battle's end,
// a revival, the floor's result); no rule of the real server is rebuilt.
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class DungeonChanges {
		/// <summary>
		/// A floor's map is the first of its Dungeon row's maps; a map is six MapTile rows, a tile a column A to L
		/// (its eMapBit), laid as the client lays them: the map's last row holds blocks 0 to 11.
		/// </summary>
		public static int Map(int floor) {
			foreach (Newtonsoft.Json.Linq.JToken row in ShopChanges.Table(eTableType.Dungeon))
				if ((int)row["tower_type"] == 1 && (int)row["floor"] == floor)
					return (int)row["map1"];
			return 1;
		}

		/// <summary>The blocks of the map's tiles of one kind.</summary>
		public static List<int> Tiles(int map, eMapBit bit) {
			List<int> blocks = new List<int>();
			Newtonsoft.Json.Linq.JArray rows = ShopChanges.Table(eTableType.MapTile);
			for (int i = 0; i < 6; i++) {
				Newtonsoft.Json.Linq.JToken row = rows[(map - 1) * 6 + 5 - i];
				for (int x = 0; x < 12; x++)
					if ((int)row[((char)('A' + x)).ToString()] == (int)bit)
						blocks.Add(i * 12 + x);
			}
			return blocks;
		}

		/// <summary>Map 1's monster tiles (floors 2 to 4): its leader first, then its battle tile.</summary>
		public static readonly int[] MonsterBlocks = Monsters(1).ToArray();
		/// <summary>The first tile's monster (the map's leader, the key monster) is one the party can beat; the second one beats the party.</summary>
		public static readonly int[] MonsterHp = { 60, 50000 };
		public static readonly int[] MonsterAttack = { 8, 500 };
		/// <summary>A map's treasure tiles hold a box each (its id), whose gold the floor's result gives; map 1 holds one.</summary>
		public static readonly int BoxBlock = Tiles(1, eMapBit.TREASURE)[0];
		public const int BoxId = 1;
		public const int BoxGold = 50;
		/// <summary>A cleared floor's gold, the player's experience and each party member's.</summary>
		public const int RewardGold = 100;
		public const int RewardUserExp = 20;
		public const int RewardHeroExp = 30;
		/// <summary>The floor entered last (its result names it) and its map.</summary>
		static int s_Floor;
		static int s_Map = 1;

		static List<int> Monsters(int map) {
			List<int> blocks = Tiles(map, eMapBit.LEADER);
			blocks.AddRange(Tiles(map, eMapBit.BATTLE));
			return blocks;
		}

		/// <summary>The floor's map and its monsters, on the map's monster tiles.</summary>
		public static void FloorInNew(object request, object response, Account account) {
			ResDungeonFloorInNew res = (ResDungeonFloorInNew)response;
			s_Floor = ((ReqDungeonFloorInNew)request).floor;
			s_Map = Map(s_Floor);
			res.map_id = s_Map;
			foreach (int block in Monsters(s_Map))
				res.monster.Add(new MonsterBlock { block_no = block, leader_monster = 1 });
			foreach (int block in Tiles(s_Map, eMapBit.TREASURE))
				res.treasure_box.Add(new TreasureBoxReward { block_no = block, box_type = eTreasureBoxType.WOOD, id = BoxId + res.treasure_box.Count });
			// The floor's prologue plays on its first entry (the account's scenario progress).
			if ((int)((ReqDungeonFloorInNew)request).tower_type == (int)global::eTowerType.Normal && s_Floor > System.Convert.ToInt32(account.Get("scenario_prologue") ?? 0)) {
				res.now_prologue = s_Floor;
				account.Set("scenario_prologue", s_Floor);
			}
			// The battle's rolls (critical, evade …) in 1..100, read in turn.
			System.Random random = new System.Random(res.floor);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
		}

		/// <summary>The battle on a monster tile: its one monster.</summary>
		public static void BattleStart(object request, object response, Account account) {
			ResDungeonBattleStart res = (ResDungeonBattleStart)response;
			int block = ((ReqDungeonBattleStart)request).monster_block_no;
			int strong = Tiles(s_Map, eMapBit.LEADER).Contains(block) ? 0 : 1;
			dralelor.Stat stat = new dralelor.Stat { hp = MonsterHp[strong], max_hp = MonsterHp[strong], attack = MonsterAttack[strong], defence = 2, attack_speed = 100 };
			res.monster.Add(new dralelor.Monster { code = 1, level = 1, grade = 1, stat_index = 1, propensity_index = 1, is_leader = true, stat = stat });
		}

		/// <summary>A lost battle continued: the revival's price in jewels (the client's constant) is spent.</summary>
		public static void Revival(object request, object response, Account account) {
			int cost = P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE;
			account.Add("cash", -cost);
			Responder.SetMember(response, "spend_cash", cost);
		}

		/// <summary>
		/// The floor cleared: the floor fought counts as cleared (the responder's change), the
		/// rewards are added to the account and the result lists the account's totals and each
		/// party member's experience.
		/// </summary>
		public static void FloorResult(object request, object response, Account account) {
			Responder.ClearFloor(s_Floor, account);
			ResDungeonFloorResult res = (ResDungeonFloorResult)response;
			res.clear_floor = s_Floor;
			res.is_all_clear_monster = true;
			// The floor's epilogue plays after its first clear.
			if (s_Floor > System.Convert.ToInt32(account.Get("scenario_epilogue") ?? 0)) {
				res.now_epilogue = s_Floor;
				account.Set("scenario_epilogue", s_Floor);
			}
			res.gainGold = RewardGold;
			account.Add("gold", RewardGold);
			// The boxes picked up on the floor, by id: each holds the box's gold.
			foreach (int id in ((ReqDungeonFloorResult)request).treasure_box) {
				TreasureBoxReward box = new TreasureBoxReward { id = id, box_type = eTreasureBoxType.WOOD };
				box.reward.Add(new Reward { type = eRewardType.Gold, count = BoxGold });
				res.treasureBoxReward.Add(box);
				account.Add("gold", BoxGold);
			}
			res.gainUserExp = RewardUserExp;
			res.currentUserExp = (int)account.Add("exp", RewardUserExp);
			for (int i = 0; i < Constants.MATERIAL_MAX; i++)
				res.currentMaterial.Add(0);
			for (int i = 0; i <= Constants.STONE_MAX; i++)
				res.current_enchant_stone.Add(0);
			foreach (Dictionary<string, object> member in account.Party(System.Convert.ToInt32(account.Get("party_no") ?? 1))) {
				long sn = System.Convert.ToInt64(member["sn"]);
				Dictionary<string, object> hero = account.Heroes.Find(h => System.Convert.ToInt64(h["sn"]) == sn);
				if (hero == null)
					continue;
				hero["exp"] = System.Convert.ToInt32(hero["exp"]) + RewardHeroExp;
				res.hero_exp.Add(new HeroSimpleExp { sn = sn, exp = RewardHeroExp });
			}
		}

		/// <summary>Up to the next floor: the result of the floor after it names that one.</summary>
		public static void FloorUp(object request, object response, Account account) {
			s_Floor = ((ReqDungeonFloorUp)request).next_floor;
		}
	}
}
