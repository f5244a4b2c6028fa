// Stand-in of the game's server, its item part: sale, equip and unequip, enchant, retry enchant and transfer change the account's items and heroes in the plainest way; the event summons give heroes for jewels.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class ItemChanges {
		/// <summary>A hero's equipment slots by the client's slot number (eEquipSlotType), as the Hero contract names them.</summary>
		static readonly string[] s_Slots = { null, "relic", "ear_ring1", "ear_ring2", "ring1", "ring2" };
		static readonly Random s_Random = new Random();

		/// <summary>The items sold leave the account for the item table's sell_gold each; the response lists the item's row as left.</summary>
		public static void Sell(object request, object response, Account account) {
			Dictionary<string, object> item = Find(account.Items, Responder.Number(request, 0, "item_sn"));
			if (item == null)
				return;
			int count = (int)Math.Min(Math.Max(1, Responder.Number(request, 0, "item_count")), Convert.ToInt64(item["count"]));
			item["count"] = Convert.ToInt32(item["count"]) - count;
			if (Convert.ToInt32(item["count"]) <= 0)
				account.Items.Remove(item);
			int gold = ItemValue(Convert.ToInt32(item["code"]), "sell_gold") * count;
			account.Add("gold", gold);
			Responder.SetMember(response, "gain_gold", gold);
			Responder.SetMember(response, "item", new List<object> { Filler.Build(typeof(dralelor.Item), account, item, 1) });
			Responder.SetMember(response, "result", dralelor.ResShopSell.ResultCode.Success);
		}

		/// <summary>The item leaves the bag for the hero's slot; what the slot held goes back to the bag.</summary>
		public static void Equip(object request, object response, Account account) {
			Dictionary<string, object> hero = Find(account.Heroes, Responder.Number(request, 0, "hero_sn"));
			Dictionary<string, object> item = Find(account.Items, Responder.Number(request, 0, "item_sn"));
			string slot = SlotName(Responder.Number(request, 0, "slot"));
			if (hero == null || item == null || slot == null)
				return;
			UnEquip(hero, slot, account);
			account.Items.Remove(item);
			hero[slot] = item;
			Responder.SetMember(response, "equip_item_sn", (int)Convert.ToInt64(item["sn"]));
		}

		public static void UnEquip(object request, object response, Account account) {
			Dictionary<string, object> hero = Find(account.Heroes, Responder.Number(request, 0, "hero_sn"));
			string slot = SlotName(Responder.Number(request, 0, "slot"));
			if (hero == null || slot == null)
				return;
			Dictionary<string, object> item = UnEquip(hero, slot, account);
			if (item != null)
				Responder.SetMember(response, "unequip_item_sn", Convert.ToInt64(item["sn"]));
			Responder.SetMember(response, "result", dralelor.ResItemUnEquip.ResultCode.Success);
		}

		static Dictionary<string, object> UnEquip(Dictionary<string, object> hero, string slot, Account account) {
			object worn;
			if (!hero.TryGetValue(slot, out worn) || !(worn is Dictionary<string, object>))
				return null;
			hero.Remove(slot);
			account.Items.Add((Dictionary<string, object>)worn);
			return (Dictionary<string, object>)worn;
		}

		/// <summary>The worn item goes up one level, for the enchant table's price of its grade; the material is used up.</summary>
		public static void Enchant(object request, object response, Account account) {
			Dictionary<string, object> item = Worn(account, Responder.Number(request, 0, "item_sn"));
			Dictionary<string, object> material = Find(account.Items, Responder.Number(request, 0, "resource_item_sn"));
			if (item == null || material == null)
				return;
			int level = item.ContainsKey("enchant_level") ? Convert.ToInt32(item["enchant_level"]) : 0;
			JToken price = Row((int)eTableType.ItemEnchant, ItemValue(Convert.ToInt32(item["code"]), "grade"));
			if (price != null)
				account.Add("gold", -((int)price["item_enchant_default_cost"] + (int)price["item_enchant_add_cost"] * level));
			account.Items.Remove(material);
			item["enchant_level"] = level + 1;
			Responder.SetMember(response, "is_succ", true);
			Responder.SetMember(response, "level", level + 1);
		}

		/// <summary>The worn item moves to the other hero's slot, replacing what that slot held, for the client's transfer price in gold.</summary>
		public static void Forward(object request, object response, Account account) {
			Dictionary<string, object> source = Find(account.Heroes, Responder.Number(request, 0, "source_hero_sn"));
			Dictionary<string, object> target = Find(account.Heroes, Responder.Number(request, 0, "target_hero_sn"));
			string slot = SlotName(Responder.Number(request, 0, "slot"));
			string targetSlot = SlotName(Responder.Number(request, 0, "target_slot"));
			if (source == null || target == null || slot == null || targetSlot == null || !source.ContainsKey(slot))
				return;
			target[targetSlot] = source[slot];
			source.Remove(slot);
			account.Add("gold", -P3Constant.ITEM_TRANSFER__GOLD);
		}

		/// <summary>The worn item's bonus stats are drawn anew, one for each bonus interval of its level, by the rates of its grade's item enchant row, for the client's price in jewels.</summary>
		public static void RetryEnchant(object request, object response, Account account) {
			dralelor.ResItemRetryEnchant res = (dralelor.ResItemRetryEnchant)response;
			Dictionary<string, object> item = Worn(account, Responder.Number(request, 0, "item_sn"));
			JToken enchant = item != null ? Row((int)eTableType.ItemEnchant, ItemValue(Convert.ToInt32(item["code"]), "grade")) : null;
			res.currnent_cash = Convert.ToInt32(account.Get("cash"));
			if (item == null || enchant == null) {
				res.result = item == null ? dralelor.ResItemRetryEnchant.ResultCode.NoItem : dralelor.ResItemRetryEnchant.ResultCode.NoItemTable;
				return;
			}
			int bonusCount = (item.ContainsKey("enchant_level") ? Convert.ToInt32(item["enchant_level"]) : 0) / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL;
			int price = P3Constant.ITEM_ENCHANT__JEWEL_FOR_REENCHANT_PER_BOUNS_STAT * bonusCount;
			if (res.currnent_cash < price) {
				res.result = dralelor.ResItemRetryEnchant.ResultCode.NotEnoughCash;
				return;
			}
			// The stats in the client's order (eCombatStatType 1 to 6), each with its grades 1 to 3 (min, middle, max).
			string[] stats = { "hp", "att", "def", "attack_speed", "cri", "evade" };
			string[] grades = { "min", "middle", "max" };
			long bonus = 0, bonusGrade = 0, digit = 1;
			for (int n = 0; n < bonusCount; n++, digit *= 10) {
				int total = 0;
				foreach (string stat in stats)
					foreach (string grade in grades)
						total += (int)enchant["bonus_" + stat + "_" + grade + "_rate"];
				int roll = s_Random.Next(total);
				for (int i = 0; i < stats.Length * grades.Length; i++) {
					roll -= (int)enchant["bonus_" + stats[i / grades.Length] + "_" + grades[i % grades.Length] + "_rate"];
					if (roll < 0) {
						bonus += (i / grades.Length + 1) * digit;
						bonusGrade += (i % grades.Length + 1) * digit;
						break;
					}
				}
			}
			item["bonus"] = bonus;
			item["bonus_grade"] = bonusGrade;
			res.bonus = bonus;
			res.bonus_grade = bonusGrade;
			res.item_sn = Convert.ToInt64(item["sn"]);
			res.currnent_cash = (int)account.Add("cash", -price);
		}

		/// <summary>
		/// The account's event summon, running from a day ago to a week on: a button (sale), a step (step-up) or a
		/// roulette slot for each of its steps, at the step or slot reached.
		/// </summary>
		public static void EventSummonInfo(object request, object response, Account account) {
			dralelor.ResEventSummonInfo res = (dralelor.ResEventSummonInfo)response;
			List<int[]> steps = (List<int[]>)account.EventSummon["steps"];
			int reached = (int)account.EventSummon["step"];
			int[] presses = (int[])account.EventSummon["button_count"];
			res.type = (dralelor.eEventSummonType)(int)account.EventSummon["type"];
			res.event_summon_sn = (long)account.EventSummon["event_summon_sn"];
			res.start_time = DateTime.Now.AddDays(-1).Ticks;
			res.end_time = DateTime.Now.AddDays(7).Ticks;
			res.pic_ad1 = "";
			res.pic_ad2 = "";
			res.button1_count = presses[1];
			res.button2_count = presses[2];
			res.only_step_up_info = new dralelor.OnlyStepUpInfo { current_step = reached };
			res.only_roulette_info = new dralelor.OnlyRouletteInfo { current_roulette_sn = reached + 1 };
			for (int i = 0; i < steps.Count; i++) {
				res.button_list.Add(new dralelor.EventSummonButtonInfo { seq = i + 1, spend_jewel = steps[i][0], summon_hero_count = steps[i][1], image = "" });
				res.only_step_up_info.info_list.Add(new dralelor.EventSummonStepUpInfo { step = i, need_jewel = steps[i][0], hero_count = steps[i][1], step_image = "", button_image = "" });
				res.only_roulette_info.roulette_list.Add(new dralelor.EventSummonRouletteInfo { sn = i + 1, title = "x" + steps[i][1], text = "x" + steps[i][1], image = "" });
			}
		}

		/// <summary>The button's heroes for its jewels.</summary>
		public static void EventSummon(object request, object response, Account account) {
			dralelor.ReqEventSummon req = (dralelor.ReqEventSummon)request;
			dralelor.ResEventSummon res = (dralelor.ResEventSummon)response;
			List<int[]> steps = (List<int[]>)account.EventSummon["steps"];
			int[] presses = (int[])account.EventSummon["button_count"];
			if (req.button_seq < 1 || req.button_seq > steps.Count || req.button_seq >= presses.Length) {
				res.result = dralelor.ResEventSummon.ResultCode.FAIL_TABLE;
				return;
			}
			res.button_seq = req.button_seq;
			res.button_count = ++presses[req.button_seq];
			res.current_cash = EventSummonHeroes(account, steps[req.button_seq - 1], res.heros);
		}

		/// <summary>The step reached gives its heroes for its jewels; the next step is reached (after the last, the first).</summary>
		public static void EventStepSummon(object request, object response, Account account) {
			dralelor.ResEventSummonForStepUp res = (dralelor.ResEventSummonForStepUp)response;
			List<int[]> steps = (List<int[]>)account.EventSummon["steps"];
			int reached = (int)account.EventSummon["step"];
			res.spend_cash = steps[reached][0];
			res.current_cash = EventSummonHeroes(account, steps[reached], res.heros);
			res.step = (reached + 1) % steps.Count;
			account.EventSummon["step"] = res.step;
		}

		/// <summary>The roulette stops on the next slot, which gives its heroes, for the first button's jewels.</summary>
		public static void EventSummonForRoulette(object request, object response, Account account) {
			dralelor.ResEventSummonForRoulette res = (dralelor.ResEventSummonForRoulette)response;
			List<int[]> steps = (List<int[]>)account.EventSummon["steps"];
			int slot = ((int)account.EventSummon["step"] + 1) % steps.Count;
			res.spend_cash = steps[0][0];
			res.current_cash = EventSummonHeroes(account, new int[] { steps[0][0], steps[slot][1] }, res.heros);
			res.next_roulette_sn = slot + 1;
			account.EventSummon["step"] = slot;
		}

		/// <summary>The step's heroes (the next kinds) join the account and the list, its jewels are spent; the jewels left.</summary>
		static int EventSummonHeroes(Account account, int[] step, List<dralelor.Hero> heroes) {
			for (int i = 0; i < step[1]; i++)
				heroes.Add((dralelor.Hero)Filler.Build(typeof(dralelor.Hero), account, account.AddHero(account.Heroes.Count), 1));
			return (int)account.Add("cash", -step[0]);
		}

		/// <summary>An item a hero wears, by its sn.</summary>
		static Dictionary<string, object> Worn(Account account, long sn) {
			foreach (Dictionary<string, object> hero in account.Heroes)
				foreach (string slot in s_Slots)
					if (slot != null && hero.ContainsKey(slot) && hero[slot] is Dictionary<string, object> && Convert.ToInt64(((Dictionary<string, object>)hero[slot])["sn"]) == sn)
						return (Dictionary<string, object>)hero[slot];
			return null;
		}

		static string SlotName(long slot) {
			return slot > 0 && slot < s_Slots.Length ? s_Slots[slot] : null;
		}

		static Dictionary<string, object> Find(List<Dictionary<string, object>> rows, long sn) {
			foreach (Dictionary<string, object> row in rows)
				if (Convert.ToInt64(row["sn"]) == sn)
					return row;
			return null;
		}

		/// <summary>A value of the item's row in the game's item table; 0 without one.</summary>
		static int ItemValue(int code, string name) {
			JToken row = Row((int)eTableType.Item, code);
			return row != null ? (int?)row[name] ?? 0 : 0;
		}

		/// <summary>The row of that index of a game table (DataTable/N.json under the engine's Resources).</summary>
		static JToken Row(int table, int index) {
			string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", table + ".json");
			if (!System.IO.File.Exists(file))
				return null;
			foreach (JToken row in JArray.Parse(System.IO.File.ReadAllText(file)))
				if ((int)row["index"] == index)
					return row;
			return null;
		}
	}
}
