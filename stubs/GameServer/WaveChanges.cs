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

		/// <summary>Each of the giant boss's three parts (monster 2, table_seq 6 to 8) holds this much HP when full.</summary>
		public const int GiantPartHp = 100;

		/// <summary>The giant boss parts' HP left (account value "giant_hp", or "event_giant_hp" for the event's).</summary>
		public static List<int> GiantHp(Account account, bool eventBoss = false) {
			string name = eventBoss ? "event_giant_hp" : "giant_hp";
			if (!(account.Get(name) is List<int>))
				account.Set(name, new List<int> { GiantPartHp, GiantPartHp, GiantPartHp });
			return (List<int>)account.Get(name);
		}

		/// <summary>Entering the giant boss: its first phase (1), two of its minions (monster 3), and the battle's rolls.</summary>
		public static void GiantBossIn(object request, object response, Account account) {
			Responder.SetMember(response, "phase", 1);
			List<dralelor.Monster> monsters = Member<List<dralelor.Monster>>(response, "monster");
			for (int i = 0; i < 2; i++)
				monsters.Add(Part(i + 1, 3, 1, MonsterHp));
			System.Random random = new System.Random(2);
			for (int i = 0; i < 100; i++)
				Member<List<int>>(response, "critical_table").Add(random.Next(1, 101));
		}

		/// <summary>
		/// The minions beaten: the phase after the client's (echoed from the request) is the boss, its
		/// three parts with the HP they have left.
		/// </summary>
		public static void GiantBossBattleInfo(object request, object response, Account account) {
			Responder.SetMember(request, "phase", Responder.Number(request, 0, "phase") + 1);
			List<int> hp = GiantHp(account, Event(request));
			for (int i = 0; i < 3; i++)
				Member<List<dralelor.Monster>>(response, "monster").Add(Part(i + 1, 2, 6 + i, hp[i]));
		}

		/// <summary>A phase's end: the boss parts' HP the client reports after a boss phase (even) is kept; the next try waits an hour.</summary>
		public static void GiantBossBattleResult(object request, object response, Account account) {
			if (Responder.Number(request, 0, "phase") % 2 == 0)
				account.Set(Event(request) ? "event_giant_hp" : "giant_hp", new List<int> { (int)Responder.Number(request, 0, "boss_hp1"), (int)Responder.Number(request, 0, "boss_hp2"), (int)Responder.Number(request, 0, "boss_hp3") });
			if (!Event(request))
				account.Set("giant_next_try", DateTime.Now.AddHours(1).Ticks);
		}

		/// <summary>
		/// The event's giant boss (the event user's values): DungeonSuperBoss row 29 at level 1, its parts' HP
		/// left, a week to go; a normal attack costs 1 BP, a special one 2 BP for twice the damage.
		/// </summary>
		public static void EventGiantBoss(Dictionary<string, object> user, Account account) {
			List<int> hp = GiantHp(account, true);
			user["giant_boss_index"] = 29;
			user["giant_boss_level"] = 1;
			for (int i = 0; i < 3; i++) {
				user["giant_boss_hp" + (i + 1)] = hp[i];
				user["giant_boss_max_hp" + (i + 1)] = GiantPartHp;
			}
			user["giant_boss_expire_time"] = DateTime.Now.AddDays(7).Ticks;
			account.Set("need_bp1", 1);
			account.Set("bp1_damage_rate", 1);
			account.Set("need_bp2", 2);
			account.Set("bp2_damage_rate", 2);
		}

		/// <summary>Entering the event's giant boss spends the BP of the attack chosen (bp_seq BP1 = 0 or BP2 = 1: need_bp1 or need_bp2).</summary>
		public static void EventGiantBossIn(object request, object response, Account account) {
			account.Add("bp", -Convert.ToInt32(account.Get("need_bp" + (Responder.Number(request, 0, "bp_seq") + 1)) ?? 1));
			GiantBossIn(request, response, account);
		}

		static bool Event(object request) {
			return request.GetType().Name.StartsWith("ReqEvent");
		}

		static T Member<T>(object message, string name) {
			object value;
			Filler.TryGetMember(message, name, out value);
			return (T)value;
		}

		static dralelor.Monster Part(int sn, int code, int seq, int hp) {
			dralelor.Stat stat = new dralelor.Stat { hp = hp, max_hp = code == 2 ? GiantPartHp : hp, attack = 8, defence = 2, attack_speed = 100 };
			return new dralelor.Monster { sn = sn, code = code, table_seq = seq, level = 1, grade = 1, stat_index = 1, propensity_index = 1, formation = dralelor.ePartyFormation.FRONT, stat = stat };
		}
	}
}
