// Stand-in of the game's server: the wave dungeon's waves and the giant boss's phases, each the plainest one; no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class WaveChanges {
		/// <summary>A wave's monsters: two of the dungeon's weaker monster (code 1), which the party beats.</summary>
		public const int MonsterHp = 60;

		public static void Monsters(List<dralelor.Monster> list) {
			for (int i = 0; i < 2; i++) {
				dralelor.Stat stat = new dralelor.Stat { hp = MonsterHp, max_hp = MonsterHp, attack = 8, defence = 2, attack_speed = 100 };
				list.Add(new dralelor.Monster { sn = i + 1, code = 1, level = 1, grade = 1, stat_index = 1, propensity_index = 1, is_leader = i == 0, formation = dralelor.ePartyFormation.FRONT, stat = stat });
			}
		}

		/// <summary>The next wave's monsters.</summary>
		public static void AbyssDungeonBattleInfo(object request, object response, Account account) {
			account.Add("wave_reached", 1);
			Monsters(((ResAbyssDungeonBattleInfo)response).monster);
		}

		/// <summary>The run's end: the waves reached (all of them when the last was won) and their gains.</summary>
		public static void AbyssDungeonResult(object request, object response, Account account) {
			Gains(response, Convert.ToInt32(account.Get("wave_reached") ?? 1), account);
		}

		/// <summary>
		/// The gains of the waves cleared (ResAbyssDungeonResult or ResAbyssDungeonGiveUp): 100 gold and 5
		/// jewels a wave, added to the account; the account's currencies after them.
		/// </summary>
		public static void Gains(object response, int waves, Account account) {
			Responder.SetMember(response, "wave", waves);
			if (waves > 0) {
				Responder.SetMember(response, "gain_gold", 100 * waves);
				Responder.SetMember(response, "gain_cash", 5 * waves);
				account.Add("gold", 100 * waves);
				account.Add("cash", 5 * waves);
			}
			Responder.SetMember(response, "current_gold", Convert.ToInt32(account.Get("gold")));
			Responder.SetMember(response, "gainElement", new List<int>(new int[7]));
			Responder.SetMember(response, "currentMaterial", new List<int>(new int[11]));
			Responder.SetMember(response, "current_enchant_stone", new List<int>(new int[7]));
		}

		/// <summary>Each of the giant boss's three parts (monster 901, table_seq 6 to 8) holds this much HP when full.</summary>
		public const int GiantPartHp = 100;

		/// <summary>The giant boss parts' HP left (account value "giant_hp").</summary>
		public static List<int> GiantHp(Account account) {
			if (!(account.Get("giant_hp") is List<int>))
				account.Set("giant_hp", new List<int> { GiantPartHp, GiantPartHp, GiantPartHp });
			return (List<int>)account.Get("giant_hp");
		}

		/// <summary>Entering the giant boss: its first phase (1), two of its minions (monster 902), and the battle's rolls.</summary>
		public static void GiantBossIn(object request, object response, Account account) {
			ResGiantBossIn res = (ResGiantBossIn)response;
			res.phase = 1;
			for (int i = 0; i < 2; i++)
				res.monster.Add(Part(i + 1, 902, 1, MonsterHp));
			System.Random random = new System.Random(2);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
		}

		/// <summary>
		/// The minions beaten: the phase after the client's (echoed from the request) is the boss, its
		/// three parts with the HP they have left.
		/// </summary>
		public static void GiantBossBattleInfo(object request, object response, Account account) {
			ReqGiantBossBattleInfo req = (ReqGiantBossBattleInfo)request;
			req.phase = (eGiantBossPhase)((int)req.phase + 1);
			List<int> hp = GiantHp(account);
			for (int i = 0; i < 3; i++)
				((ResGiantBossBattleInfo)response).monster.Add(Part(i + 1, 901, 6 + i, hp[i]));
		}

		/// <summary>A phase's end: the boss parts' HP the client reports after a boss phase (even) is kept; the next try waits an hour.</summary>
		public static void GiantBossBattleResult(object request, object response, Account account) {
			ReqGiantBossBattleResult req = (ReqGiantBossBattleResult)request;
			if ((int)req.phase % 2 == 0)
				account.Set("giant_hp", new List<int> { req.boss_hp1, req.boss_hp2, req.boss_hp3 });
			account.Set("giant_next_try", DateTime.Now.AddHours(1).Ticks);
		}

		static dralelor.Monster Part(int sn, int code, int seq, int hp) {
			dralelor.Stat stat = new dralelor.Stat { hp = hp, max_hp = code == 901 ? GiantPartHp : hp, attack = 8, defence = 2, attack_speed = 100 };
			return new dralelor.Monster { sn = sn, code = code, table_seq = seq, level = 1, grade = 1, stat_index = 1, propensity_index = 1, formation = dralelor.ePartyFormation.FRONT, stat = stat };
		}
	}
}
