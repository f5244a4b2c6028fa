// Stand-in of the game's server: the wanted monster's (super boss's) battle and PvP's battle, each answered in the plainest way so that it can be won; no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class PvPChanges {
		/// <summary>The wanted monster's HP and attack in its battle: one the party can beat.</summary>
		public const int BossHp = 300;
		public const int BossAttack = 8;

		/// <summary>The wanted monster entered: its boss (monster 903, level 1) alone, and the battle's rolls.</summary>
		public static void SuperBossIn(object request, object response, Account account) {
			ResSuperBossIn res = (ResSuperBossIn)response;
			dralelor.Stat stat = new dralelor.Stat { hp = BossHp, max_hp = BossHp, attack = BossAttack, defence = 2, attack_speed = 100 };
			res.monster.Add(new dralelor.Monster { code = 903, level = 1, grade = 1, stat_index = 1, propensity_index = 1, is_leader = true, formation = ePartyFormation.eFormationFront, stat = stat });
			Random random = new Random(1);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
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
		}
	}
}
