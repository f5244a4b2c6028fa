// Stand-in of the game's server, its hero part: the hero requests change the account in the plainest way (a level, grade or element up, the used heroes gone, gold spent); no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class HeroChanges {
		/// <summary>Gold each hero action costs, and each released hero gives.</summary>
		const int Cost = 100;

		/// <summary>Level +1; the material heroes are gone.</summary>
		public static void LevelUp(object request, object response, Account account) {
			ReqHeroLevelUp req = (ReqHeroLevelUp)request;
			ResHeroLevelUp res = (ResHeroLevelUp)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.level = Up(hero, "job_level");
			res.spendGold = Spend(account, Cost * req.resource_hero_sn.Count);
			Remove(account, req.resource_hero_sn);
			res.current_stat = (Stat)Filler.Build(typeof(Stat), account, (Dictionary<string, object>)hero["stat"], 1);
			res.up_stat = new Stat();
		}

		/// <summary>The hero and the materials are gone; a new hero of the kind the hero table names (evo_index) comes.</summary>
		public static void Evolution(object request, object response, Account account) {
			ReqHeroEvolution req = (ReqHeroEvolution)request;
			ResHeroEvolution res = (ResHeroEvolution)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			Spend(account, Cost);
			Remove(account, req.material_hero_sn);
			account.Heroes.Remove(hero);
			Dictionary<string, object> evolved = account.AddHero(0);
			evolved["job_index"] = EvolvesTo(Convert.ToInt32(hero["job_index"]));
			res.new_hero = (Hero)Filler.Build(typeof(Hero), account, evolved, 1);
		}

		/// <summary>Enchant level +1, one enchant stone of the kind used.</summary>
		public static void Enchant(object request, object response, Account account) {
			ReqHeroEnchant req = (ReqHeroEnchant)request;
			ResHeroEnchant res = (ResHeroEnchant)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.grade = Up(hero, "enchant_level");
			Spend(account, Cost);
			res.current_enchant_stone = (int)account.Add("enchant_stone_" + req.enchant_stone_index, -1);
		}

		/// <summary>Awaken level +1; the material hero is gone.</summary>
		public static void WakeUp(object request, object response, Account account) {
			ReqHeroWakeUp req = (ReqHeroWakeUp)request;
			ResHeroWakeUp res = (ResHeroWakeUp)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.wake_up_level = Up(hero, "wake_up_level");
			Spend(account, Cost);
			Remove(account, new List<long> { req.material_hero_sn });
		}

		/// <summary>Element level +1; the material hero is gone.</summary>
		public static void ElementEnchant(object request, object response, Account account) {
			ReqHeroElementEnchant req = (ReqHeroElementEnchant)request;
			ResHeroElementEnchant res = (ResHeroElementEnchant)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.hero_element_level = Up(hero, "element_level");
			Remove(account, new List<long> { req.material_hero_sn });
		}

		/// <summary>The slot opens; the material hero is gone.</summary>
		public static void OpenEquipSlot(object request, object response, Account account) {
			ReqOpenEquipSlot req = (ReqOpenEquipSlot)request;
			ResOpenEquipSlot res = (ResOpenEquipSlot)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			// The protocol numbers slots as the hero's slot types (Equipment5 is slot 5, the second ring; 3 the second earring).
			int slot = (int)req.slot;
			hero[slot == (int)eEquipSlotType.Earring2 ? "is_open_ear_ring" : "is_open_ring"] = true;
			res.slot = slot;
			Spend(account, Cost);
			Remove(account, new List<long> { req.material_hero_sn });
		}

		/// <summary>The hero becomes one ether of its element, for gold.</summary>
		public static void EtherConvertion(object request, object response, Account account) {
			ReqEtherConvertion req = (ReqEtherConvertion)request;
			ResEtherConvertion res = (ResEtherConvertion)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.gain_element_type = ElementOf(Convert.ToInt32(hero["job_index"]));
			res.gain_element_count = 1;
			res.current_element = GainElement(account, res.gain_element_type);
			Spend(account, Cost);
			Remove(account, new List<long> { req.hero_sn });
		}

		/// <summary>The hero is gone, its gold given.</summary>
		public static void Out(object request, object response, Account account) {
			ReqHeroOut req = (ReqHeroOut)request;
			ResHeroOut res = (ResHeroOut)response;
			if (Find(account, req.hero_sn) == null)
				return;
			Remove(account, new List<long> { req.hero_sn });
			res.gain_gold = Cost;
			account.Add("gold", Cost);
		}

		/// <summary>The heroes are gone, their gold given.</summary>
		public static void OutGroup(object request, object response, Account account) {
			ReqHeroOutGroup req = (ReqHeroOutGroup)request;
			ResHeroOutGroup res = (ResHeroOutGroup)response;
			int count = Remove(account, req.hero_sn);
			res.gain_gold = Cost * count;
			account.Add("gold", res.gain_gold);
		}

		/// <summary>An item used on a hero: one a hero level gone, the hero's exp +10.</summary>
		public static void ItemUse(object request, object response, Account account) {
			ReqInventoryItemUse req = (ReqInventoryItemUse)request;
			ResInventoryItemUse res = (ResInventoryItemUse)response;
			Dictionary<string, object> item = account.Items.Find(row => Convert.ToInt64(row["sn"]) == req.item_sn);
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (item == null || hero == null)
				return;
			item["count"] = Math.Max(0, Convert.ToInt32(item["count"]) - Convert.ToInt32(hero["job_level"]));
			if (Convert.ToInt32(item["count"]) == 0)
				account.Items.Remove(item);
			hero["exp"] = Convert.ToInt32(hero["exp"]) + 10;
			res.use_item.Add((dralelor.Item)Filler.Build(typeof(dralelor.Item), account, item, 1));
			res.hero = (Hero)Filler.Build(typeof(Hero), account, hero, 1);
		}

		/// <summary>The hero book: one character a row of the hero table, "1" for a kind the account holds, else "0".</summary>
		public static void Collection(object request, object response, Account account) {
			ResHeroCollection res = (ResHeroCollection)response;
			System.Text.StringBuilder book = new System.Text.StringBuilder();
			foreach (int[] kind in Account.Kinds)
				book.Append(account.Heroes.Exists(row => Convert.ToInt32(row["job_index"]) == kind[0]) ? '1' : '0');
			res.collection = book.ToString();
		}

		static Dictionary<string, object> Find(Account account, long sn) {
			return account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == sn);
		}

		static int Up(Dictionary<string, object> hero, string name) {
			object value;
			int level = (hero.TryGetValue(name, out value) ? Convert.ToInt32(value) : 0) + 1;
			hero[name] = level;
			return level;
		}

		static int Spend(Account account, int gold) {
			account.Add("gold", -gold);
			return gold;
		}

		static int Remove(Account account, List<long> sns) {
			return account.Heroes.RemoveAll(row => sns.Contains(Convert.ToInt64(row["sn"])));
		}

		/// <summary>The account's ether by element (index = element), one more of the given one.</summary>
		static List<int> GainElement(Account account, int element) {
			List<int> elements = account.Get("element") as List<int> ?? new List<int>(new int[7]);
			if (element >= 0 && element < elements.Count)
				elements[element]++;
			account.Set("element", elements);
			return new List<int>(elements);
		}

		static int EvolvesTo(int jobIndex) {
			int target = TableValue(jobIndex, "evo_index");
			return target > 0 ? target : jobIndex;
		}

		static int ElementOf(int jobIndex) {
			return TableValue(jobIndex, "element_type");
		}

		/// <summary>A value of the hero table's row (DataTable/8.json) of that index; 0 without one.</summary>
		static int TableValue(int jobIndex, string name) {
			string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", (int)eTableType.Character + ".json");
			if (!System.IO.File.Exists(file))
				return 0;
			foreach (Newtonsoft.Json.Linq.JToken row in Newtonsoft.Json.Linq.JArray.Parse(System.IO.File.ReadAllText(file)))
				if ((int)row["index"] == jobIndex)
					return (int?)row[name] ?? 0;
			return 0;
		}
	}
}
