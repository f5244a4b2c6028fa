// Stand-in of the game's server, its hero part: the hero requests change the account in the plainest way (a level, grade or element up, the used heroes gone, the gold the panel shows spent); no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class HeroChanges {
		/// <summary>Gold each released hero gives.</summary>
		const int Cost = 100;
		static readonly Dictionary<eTableType, JArray> s_Tables = new Dictionary<eTableType, JArray>();

		/// <summary>Level +1; the material heroes are gone.</summary>
		public static void LevelUp(object request, object response, Account account) {
			ReqHeroLevelUp req = (ReqHeroLevelUp)request;
			ResHeroLevelUp res = (ResHeroLevelUp)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.level = Up(hero, "job_level");
			int gold = 0;
			foreach (long sn in req.resource_hero_sn)
				gold += Constant("levelup_gold_grade" + Grade(Find(account, sn)), 0);
			res.spendGold = Spend(account, gold);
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
			int jobIndex = Convert.ToInt32(hero["job_index"]);
			int fixedEvo = TableValue(eTableType.Character, jobIndex, "is_fixed_evo") == 1 && TableValue(eTableType.Character, jobIndex, "evo_index") > 0 ? 1 : 0;
			JToken evolution = Row(eTableType.CharacterEvolution, row => (int)row["grade"] == Grade(hero) && (int)row["is_fixed_evo"] == fixedEvo);
			Spend(account, evolution != null ? (int)evolution["cost"] : 0);
			Remove(account, req.material_hero_sn);
			account.Heroes.Remove(hero);
			Dictionary<string, object> evolved = account.AddHero(0);
			evolved["job_index"] = EvolvesTo(jobIndex);
			res.new_hero = (Hero)Filler.Build(typeof(Hero), account, evolved, 1);
		}

		/// <summary>Enchant level +1, for the gold and the stones (kept by grade) of the enchant table's row of the stone used.</summary>
		public static void Enchant(object request, object response, Account account) {
			ReqHeroEnchant req = (ReqHeroEnchant)request;
			ResHeroEnchant res = (ResHeroEnchant)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			JToken enchant = Row(eTableType.CharacterEnchant, row => (int)row["material_item_id"] == req.enchant_stone_index);
			if (hero == null || enchant == null)
				return;
			res.grade = Up(hero, "enchant_level");
			Spend(account, (int?)enchant["enchant" + res.grade + "_cost"] ?? 0);
			res.current_enchant_stone = (int)account.Add("enchant_stone_" + enchant["enchant_stone_grade"], -((int?)enchant["enchant" + res.grade + "_stone_count"] ?? 0));
		}

		/// <summary>Awaken level +1; the material hero is gone.</summary>
		public static void WakeUp(object request, object response, Account account) {
			ReqHeroWakeUp req = (ReqHeroWakeUp)request;
			ResHeroWakeUp res = (ResHeroWakeUp)response;
			Dictionary<string, object> hero = Find(account, req.hero_sn);
			if (hero == null)
				return;
			res.wake_up_level = Up(hero, "wake_up_level");
			Spend(account, TableValue(eTableType.CharacterAwaken, Grade(hero), "awaken_cost"));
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
			Spend(account, Constant("item_slot_open_how_much_gold", P3Constant.GOLD_FOR_EQUIP_SLOT_OPEN));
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
			Spend(account, TableValue(eTableType.EtherConvert, Grade(hero), "cost"));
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
			int target = TableValue(eTableType.Character, jobIndex, "evo_index");
			return target > 0 ? target : jobIndex;
		}

		static int ElementOf(int jobIndex) {
			return TableValue(eTableType.Character, jobIndex, "element_type");
		}

		/// <summary>The grade of the hero's kind in the hero table; 0 without the hero.</summary>
		static int Grade(Dictionary<string, object> hero) {
			return hero != null ? TableValue(eTableType.Character, Convert.ToInt32(hero["job_index"]), "grade") : 0;
		}

		/// <summary>A value of the Constant table's row of that name, as the client reads it; the client's own value without the row.</summary>
		static int Constant(string name, int fallback) {
			JToken row = Row(eTableType.Constant, each => (string)each["name"] == name);
			return row != null ? (int)row["value"] : fallback;
		}

		/// <summary>A value of a game table's row (DataTable/N.json) of that index; 0 without one.</summary>
		internal static int TableValue(eTableType table, int index, string name) {
			JToken row = Row(table, each => (int)each["index"] == index);
			return row != null ? (int?)row[name] ?? 0 : 0;
		}

		/// <summary>The first row of a game table (DataTable/N.json under the engine's Resources, read once) that matches; null without one.</summary>
		static JToken Row(eTableType table, Func<JToken, bool> match) {
			JArray rows;
			if (!s_Tables.TryGetValue(table, out rows))
				s_Tables[table] = rows = ShopChanges.Table(table);
			foreach (JToken row in rows)
				if (match(row))
					return row;
			return null;
		}
	}
}
