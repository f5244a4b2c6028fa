// Stand-in of the game's server: the skill requests' changes to the account (a hero skill's level), in the plainest way.
using System;
using System.Collections.Generic;

namespace GameServer {
	public static class SkillChanges {
		static long Number(object message, string name) {
			object value;
			return Filler.TryGetMember(message, name, out value) && value is IConvertible && !(value is string) ? Convert.ToInt64(value) : 0;
		}

		static void SetMember(object message, string name, object value) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(message.GetType()))
				if (member.Name == name)
					Filler.TrySet(message, member, value);
		}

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
			Dictionary<string, object> skill = Skill(account, Number(request, "hero_sn"), Number(request, "skill_slot"));
			if (skill == null)
				return;
			skill["enchant_level"] = Level(skill) + 1;
			SetMember(response, "skill_enchant_level", skill["enchant_level"]);
		}

		/// <summary>The enchanted skill keeps its level; its bonus is drawn again as the first grade.</summary>
		public static void RetryEnchant(object request, object response, Account account) {
			Dictionary<string, object> skill = Skill(account, Number(request, "hero_sn"), Number(request, "skill_slot"));
			if (skill == null)
				return;
			SetMember(response, "skill_enchant_level", Level(skill));
			SetMember(response, "skill_enchant_bonus_grade", 1);
		}

		/// <summary>The skill learns the material's skill (its index as learn_skill_index); the material hero is used up.</summary>
		public static void Learn(object request, object response, Account account) {
			long heroSn = Number(request, "hero_sn");
			long materialSn = Number(request, "resource_hero_sn");
			Dictionary<string, object> skill = Skill(account, heroSn, Number(request, "skill_slot"));
			Dictionary<string, object> material = Skill(account, materialSn, Number(request, "resource_skill_slot"));
			if (skill == null || material == null)
				return;
			skill["learn_skill_index"] = material["index"];
			account.Heroes.RemoveAll(hero => Convert.ToInt64(hero["sn"]) == materialSn);
			SetMember(response, "learn_skill_index", skill["learn_skill_index"]);
			SetMember(response, "skill_enchant_level", Level(skill));
		}
	}
}
