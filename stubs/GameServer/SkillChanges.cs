// Stand-in of the game's server: the skill requests' changes to the account (a hero skill's level, a user skill's points), and the assist list, in the plainest way.
using System;
using System.Collections.Generic;

namespace GameServer {
	public static class SkillChanges {
		/// <summary>The skill (index, enchant_level, learn_skill_index) of the hero of that sn in that slot (1 or 2).</summary>
		static Dictionary<string, object> Skill(Account account, long heroSn, long slot) {
			foreach (Dictionary<string, object> hero in account.Heroes) {
				object skill;
				if (Convert.ToInt64(hero["sn"]) == heroSn && hero.TryGetValue("skill" + slot, out skill))
					return skill as Dictionary<string, object>;
			}
			return null;
		}

		static int Level(Dictionary<string, object> skill) {
			object level;
			return skill.TryGetValue("enchant_level", out level) ? Convert.ToInt32(level) : 0;
		}

		/// <summary>The skill's enchant level goes one up.</summary>
		public static void Enchant(object request, object response, Account account) {
			Dictionary<string, object> skill = Skill(account, Responder.Number(request, 0, "hero_sn"), Responder.Number(request, 0, "skill_slot"));
			if (skill == null)
				return;
			skill["enchant_level"] = Level(skill) + 1;
			Responder.SetMember(response, "skill_enchant_level", skill["enchant_level"]);
		}

		/// <summary>The enchanted skill keeps its level; its bonus is drawn again as the first grade, for the jewels the game's constant asks (10 a level).</summary>
		public static void RetryEnchant(object request, object response, Account account) {
			Dictionary<string, object> skill = Skill(account, Responder.Number(request, 0, "hero_sn"), Responder.Number(request, 0, "skill_slot"));
			if (skill == null)
				return;
			account.Add("cash", -10 * Level(skill));
			Responder.SetMember(response, "skill_enchant_level", Level(skill));
			Responder.SetMember(response, "skill_enchant_bonus_grade", 1);
		}

		/// <summary>The skill learns the material's skill (its index as learn_skill_index); the material hero is used up.</summary>
		public static void Learn(object request, object response, Account account) {
			long heroSn = Responder.Number(request, 0, "hero_sn");
			long materialSn = Responder.Number(request, 0, "resource_hero_sn");
			Dictionary<string, object> skill = Skill(account, heroSn, Responder.Number(request, 0, "skill_slot"));
			Dictionary<string, object> material = Skill(account, materialSn, Responder.Number(request, 0, "resource_skill_slot"));
			if (skill == null || material == null)
				return;
			skill["learn_skill_index"] = material["index"];
			account.Heroes.RemoveAll(hero => Convert.ToInt64(hero["sn"]) == materialSn);
			Responder.SetMember(response, "learn_skill_index", skill["learn_skill_index"]);
			Responder.SetMember(response, "skill_enchant_level", Level(skill));
		}
		/// <summary>The user skill of that code (user_skill_CODE in the account) takes one point more.</summary>
		public static void UserSkillAdd(object request, object response, Account account) {
			string key = "user_skill_" + Responder.Number(request, 0, "code");
			long count = account.Add(key, 1);
			Responder.SetMember(response, "count", (int)count);
		}

		/// <summary>Every user skill goes back to no points, for the price the game shows (1,000 gold a point).</summary>
		public static void UserSkillReset(object request, object response, Account account) {
			List<string> keys = new List<string>();
			long points = 0;
			foreach (KeyValuePair<string, object> pair in account.Values)
				if (pair.Key.StartsWith("user_skill_")) {
					keys.Add(pair.Key);
					points += Convert.ToInt64(pair.Value);
				}
			foreach (string key in keys)
				account.Values.Remove(key);
			Responder.SetMember(response, "spend_gold", (int)(points * 1000));
			Responder.SetMember(response, "current_gold", (int)account.Add("gold", -points * 1000));
		}
		/// <summary>Each of the account's friends offers a hero (the friend's n-th one of the kinds after the first) as assist.</summary>
		public static void AssistList(object request, object response, Account account) {
			for (int n = 0; n < account.Friends.Count; n++) {
				Dictionary<string, object> user = account.Friends[n];
				int[] kind = Account.Kinds[(n + 1) % Account.Kinds.Length];
				dralelor.AssistHeroSimple hero = new dralelor.AssistHeroSimple {
					hero_sn = 9001 + n, job_index = kind[0], job_level = 1, hp = 100, att = 10, def = 5, attack_speed = 100, cri = 5, evade = 5,
					skill1 = new dralelor.Skill { index = kind[1] }, skill2 = new dralelor.Skill { index = kind[2] },
				};
				dralelor.AssistSimple friend = new dralelor.AssistSimple { user_sn = Convert.ToInt64(user["friend_sn"]), nick = (string)user["nick"], power = 100 };
				friend.assist_hero.Add(hero);
				((dralelor.ResAssistList)response).assist.Add(friend);
			}
		}
	}
}
