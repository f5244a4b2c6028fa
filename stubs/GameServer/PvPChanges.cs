// Stand-in of the game's server: the wanted monster's (super boss's) battle and PvP's battle, each answered in the plainest way so that it can be won; no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class PvPChanges {
		/// <summary>The wanted monster's HP and attack in its battle: one the party can beat.</summary>
		public const int BossHp = 300;
		public const int BossAttack = 8;

		/// <summary>The wanted monster entered: its boss (monster 4, level 1) alone, and the battle's rolls.</summary>
		public static void SuperBossIn(object request, object response, Account account) {
			ResSuperBossIn res = (ResSuperBossIn)response;
			dralelor.Stat stat = new dralelor.Stat { hp = BossHp, max_hp = BossHp, attack = BossAttack, defence = 2, attack_speed = 100 };
			res.monster.Add(new dralelor.Monster { code = 4, level = 1, grade = 1, stat_index = 1, propensity_index = 1, is_leader = true, formation = ePartyFormation.eFormationFront, stat = stat });
			Rolls(res.critical_table);
		}

		/// <summary>The battle's rolls (critical, evade …) in 1..100, read in turn.</summary>
		static void Rolls(List<int> table) {
			Random random = new Random(1);
			for (int i = 0; i < 100; i++)
				table.Add(random.Next(1, 101));
		}
	
		/// <summary>A won wanted monster's battle: a box of 200 gold and 10 CP (the loss as the client says, nothing gained).</summary>
		public static void SuperBossBattleResult(object request, object response, Account account) {
			ResSuperBossBattleResult res = (ResSuperBossBattleResult)response;
			if (!((ReqSuperBossBattleResult)request).is_win)
				return;
			SuperBossReward box = new SuperBossReward();
			box.reward.Add(new Reward { type = eRewardType.Gold, count = 200 });
			res.rewards.Add(box);
			account.Add("gold", 200);
			res.gain_cp = 10;
			account.Add("cp", res.gain_cp);
			account.Set("super_boss_cleared", true);
		}

		/// <summary>A wanted monster beaten has no clear left until it is reset.</summary>
		public static void BossList(object request, object response, Account account) {
			if (!true.Equals(account.Get("super_boss_cleared")))
				return;
			foreach (BossFloor boss in ((ResBossList)response).floor) {
				boss.clear_count = 0;
				boss.boss_hp = 0;
				boss.state = eSuperBossState.Win;
			}
		}

		/// <summary>The wanted monster reset for jewels: one clear again, its HP full.</summary>
		public static void SuperBossReset(object request, object response, Account account) {
			ResSuperBossReset res = (ResSuperBossReset)response;
			account.Set("super_boss_cleared", false);
			res.table_inedx = ((ReqSuperBossReset)request).table_index;
			res.clear_count = 1;
			res.boss_hp = res.boss_max_hp = 5000;
			res.spend_cash = P3Constant.WANTED_RESET_JEWEL_COUNT;
			res.current_cash = (int)account.Add("cash", -res.spend_cash);
		}
	
		/// <summary>The opponent's heroes stand in the front row; the battle's rolls.</summary>
		public static void PvPMatching(object request, object response, Account account) {
			ResPvPMatching res = (ResPvPMatching)response;
			foreach (PvPMatchingSimple card in res.vs_hero)
				card.formation = ePartyFormation.FRONT;
			res.vs_league_grade = 1;
			Rolls(res.critical_table);
		}
	
		/// <summary>The player's league: of the PVPLeague table's leagues, the highest whose least RS the account's RS reaches.</summary>
		static ePvPLeague League(long rs) {
			return rs >= 2000 ? ePvPLeague.GOLD : rs >= 1000 ? ePvPLeague.SILVER : ePvPLeague.BRONZE;
		}

		/// <summary>The PvP record (account values rs, win, lose, total_vs) in its league; the season ends in a week.</summary>
		public static void PvPInfo(object request, object response, Account account) {
			ResPvPInfo res = (ResPvPInfo)response;
			res.league = League(Convert.ToInt64(account.Get("rs") ?? 0));
			res.league_grade = 1;
			res.season_end_time = DateTime.Now.AddDays(7).Ticks;
			if (account.Get("pvp_log") is List<PvPVSLogSimple> log)
				res.log.AddRange(log);
		}

		/// <summary>
		/// The previous season's reward (account value preRS, its last RS): a letter of each gold or jewel row of the
		/// drop group (ItemDrop) of the highest PVPLeague row whose least RS it reaches; the season's RS is then settled (0).
		/// </summary>
		public static void PvPSeasonReward(object request, object response, Account account) {
			long rs = Convert.ToInt64(account.Get("preRS") ?? 0);
			JToken league = null;
			foreach (JToken row in ShopChanges.Table(eTableType.PVPLeague))
				if (rs >= (int)row["min_rs"] && (league == null || (int)row["min_rs"] > (int)league["min_rs"]))
					league = row;
			foreach (JToken drop in ShopChanges.Table(eTableType.ItemDrop)) {
				if (league == null || (int)drop["drop_group_index"] != (int)league["reward_index"])
					continue;
				int type = (int)drop["type"];
				if (type == (int)eDropType.Gold || type == (int)eDropType.Jewel)
					account.AddPost(type == (int)eDropType.Gold ? ePostAddType.Gold : ePostAddType.Jewel, 0, (int)drop["drop_count_max"])["message"] = "PvP season reward";
			}
			account.Set("preRS", 0);
		}

		/// <summary>A won match gives 20 RS, 10 PvP points and 1 DP; a lost one takes 10 RS; the league follows the RS; the match goes first into the record's log.</summary>
		public static void PvPResult(object request, object response, Account account) {
			ResPvPResult res = (ResPvPResult)response;
			bool won = ((ReqPvPResult)request).is_win;
			res.gain_rs = won ? 20 : -10;
			res.rs = (int)account.Add("rs", res.gain_rs);
			res.win = (int)account.Add("win", won ? 1 : 0);
			res.lose = (int)account.Add("lose", won ? 0 : 1);
			account.Add("total_vs", 1);
			res.gain_pvp_point = won ? 10 : 0;
			res.current_pvp_point = (int)account.Add("pp", res.gain_pvp_point);
			res.gain_dp = won ? 1 : 0;
			account.Add("dp", res.gain_dp);
			res.pvp_league = (int)League(res.rs);
			res.pvp_league_grade = 1;
			List<PvPVSLogSimple> log = account.Get("pvp_log") as List<PvPVSLogSimple> ?? new List<PvPVSLogSimple>();
			log.Insert(0, new PvPVSLogSimple { is_win = won, gain_rs = res.gain_rs, vs_nick = "Dorin", vs_user_sn = 504, vs_datetime = DateTime.Now.Ticks });
			account.Set("pvp_log", log);
		}
	}
}
