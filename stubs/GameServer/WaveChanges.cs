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
	}
}
