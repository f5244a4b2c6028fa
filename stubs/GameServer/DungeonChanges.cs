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
		/// <summary>The map's treasure tile holds one box (its id), whose gold the floor's result gives.</summary>
		public const int BoxBlock = 25;
		public const int BoxId = 1;
		public const int BoxGold = 50;
		/// <summary>A cleared floor's gold, the player's experience and each party member's.</summary>
		public const int RewardGold = 100;
		public const int RewardUserExp = 20;
		public const int RewardHeroExp = 30;
		/// <summary>The floor entered last (its result names it).</summary>
		static int s_Floor;

		/// <summary>The floor's map and its monsters, on the map's monster tiles.</summary>
		public static void FloorInNew(object request, object response, Account account) {
			ResDungeonFloorInNew res = (ResDungeonFloorInNew)response;
			s_Floor = ((ReqDungeonFloorInNew)request).floor;
			res.map_id = MapId;
			foreach (int block in MonsterBlocks)
				res.monster.Add(new MonsterBlock { block_no = block, leader_monster = 1 });
			res.treasure_box.Add(new TreasureBoxReward { block_no = BoxBlock, box_type = eTreasureBoxType.WOOD, id = BoxId });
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

		/// <summary>
		/// The floor cleared: the highest floor counts as cleared (the responder's change), the
		/// rewards are added to the account and the result lists the account's totals and each
		/// party member's experience.
		/// </summary>
		public static void FloorResult(object request, object response, Account account) {
			Responder.ClearFloor(request, response, account);
			ResDungeonFloorResult res = (ResDungeonFloorResult)response;
			res.clear_floor = s_Floor;
			res.is_all_clear_monster = true;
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
