// Stand-in of the game's server: the account changes of the wave dungeon, the giant boss, the super (wanted) bosses, PvP and the devil castle, each the plainest one.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class BossChanges {
		/// <summary>The wave dungeon's tries left (account value "wave_key", two a day) and no records yet.</summary>
		public static void AbyssDungeonInfo(object request, object response, Account account) {
			AbyssDungeonInfo info = new AbyssDungeonInfo();
			info.able_count = Convert.ToInt32(account.Get("wave_key") ?? 2);
			for (int day = 0; day <= 7; day++)
				info.week_list.Add(0);
			((ResAbyssDungeonInfo)response).info = info;
		}

		/// <summary>Entering the wave dungeon spends one try; the first wave's monsters and the battle's rolls.</summary>
		public static void AbyssDungeonIn(object request, object response, Account account) {
			account.Set("wave_key", Convert.ToInt32(account.Get("wave_key") ?? 2) - 1);
			account.Set("wave_reached", 1);
			ResAbyssDungeonIn res = (ResAbyssDungeonIn)response;
			WaveChanges.Monsters(res.monster);
			System.Random random = new System.Random(1);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
		}

		/// <summary>Giving up: the tries left and the gains of the waves cleared before the one given up.</summary>
		public static void AbyssDungeonGiveUp(object request, object response, Account account) {
			ResAbyssDungeonGiveUp res = (ResAbyssDungeonGiveUp)response;
			res.able_count = Convert.ToInt32(account.Get("wave_key") ?? 2);
			WaveChanges.Gains(response, Convert.ToInt32(account.Get("wave_reached") ?? 1) - 1, account);
		}

		/// <summary>The giant boss of DungeonSuperBoss row 29, level 1, its three HP pools as the battles left them; the season runs a week and it can be tried now, or after the hour a battle waits.</summary>
		public static void GiantBossInfo(object request, object response, Account account) {
			GiantBossInfo info = new GiantBossInfo();
			info.table_index = 29;
			info.level = 1;
			List<int> hp = WaveChanges.GiantHp(account);
			info.hp1 = hp[0];
			info.hp2 = hp[1];
			info.hp3 = hp[2];
			info.max_hp1 = info.max_hp2 = info.max_hp3 = WaveChanges.GiantPartHp;
			info.start_time = DateTime.Now.AddHours(-1).Ticks;
			info.expire_time = DateTime.Now.AddDays(7).Ticks;
			info.next_start_time = DateTime.Now.AddDays(8).Ticks;
			info.next_try_time = Convert.ToInt64(account.Get("giant_next_try") ?? DateTime.Now.AddMinutes(-1).Ticks);
			((ResGiantBossInfo)response).info = info;
		}

		/// <summary>One wanted monster found: DungeonSuperBoss row 1 (its boss, monster 4, at level 1 and full HP), one clear left.</summary>
		public static void BossList(object request, object response, Account account) {
			BossFloor boss = new BossFloor();
			boss.boss_table_index = 1;
			boss.boss_code = 4;
			boss.boss_level = 1;
			boss.boss_hp = boss.boss_max_hp = 5000;
			boss.clear_count = 1;
			boss.state = eSuperBossState._None;
			((ResBossList)response).floor.Add(boss);
			PvPChanges.BossList(request, response, account);
		}

		/// <summary>An opponent of the same heroes: both sides' cards are the PvP party's (party 0) heroes; one BP is spent.</summary>
		public static void PvPMatching(object request, object response, Account account) {
			ResPvPMatching res = (ResPvPMatching)response;
			foreach (Dictionary<string, object> slot in account.Party(0)) {
				Dictionary<string, object> hero = account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == Convert.ToInt64(slot["sn"]));
				if (hero == null)
					continue;
				res.my_hero.Add(Card(hero));
				res.vs_hero.Add(Card(hero));
			}
			res.vs_nick = "Dorin";
			res.vs_league = ePvPLeague.BRONZE;
			account.Add("bp", -1);
			PvPChanges.PvPMatching(request, response, account);
		}

		static PvPMatchingSimple Card(Dictionary<string, object> hero) {
			PvPMatchingSimple card = new PvPMatchingSimple();
			card.sn = Convert.ToInt64(hero["sn"]);
			card.job_index = Convert.ToInt32(hero["job_index"]);
			card.job_level = 1;
			card.hp = 100;
			card.att = 10;
			card.def = 5;
			card.attack_speed = 100;
			card.critical = 5;
			card.evade = 5;
			card.skill1 = new Skill { index = Convert.ToInt32(((Dictionary<string, object>)hero["skill1"])["index"]) };
			card.skill2 = new Skill { index = Convert.ToInt32(((Dictionary<string, object>)hero["skill2"])["index"]) };
			return card;
		}

		/// <summary>The wanted monster fought is the one asked for.</summary>
		public static void SuperBossIn(object request, object response, Account account) {
			account.Set("super_boss_index", ((ReqSuperBossIn)request).super_boss_index);
			PvPChanges.SuperBossIn(request, response, account);
		}

		/// <summary>The battle starts on the boss entered, for one key (or the jewels, when paid with them).</summary>
		public static void SuperBossBattleStart(object request, object response, Account account) {
			ResSuperBossBattleStart res = (ResSuperBossBattleStart)response;
			res.table_index = Convert.ToInt32(account.Get("super_boss_index") ?? 0);
			if (((ReqSuperBossBattleStart)request).is_use_cash) {
				res.spend_cash = P3Constant.WANTED_GO_JEWEL_COUNT;
				account.Add("cash", -res.spend_cash);
			}
			else {
				res.spend_boss_key = P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON;
				account.Add("boss_key", -res.spend_boss_key);
			}
		}
	}
}
