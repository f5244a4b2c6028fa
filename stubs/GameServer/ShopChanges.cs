// Stand-in of the game's server: the account changes of the shop, the letter box, quests and attendance, each the plainest one.
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class ShopChanges {
		/// <summary>The rows of the game's data table (DataTable/n.json under the engine's Resources).</summary>
		internal static JArray Table(eTableType table) {
			string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", (int)table + ".json");
			return System.IO.File.Exists(file) ? JArray.Parse(System.IO.File.ReadAllText(file)) : new JArray();
		}

		/// <summary>The account value a shop currency or product type stands for.</summary>
		static string Goods(int shopProductType) {
			switch ((eShopProductType)shopProductType) {
			case eShopProductType.Jewel: return "cash";
			case eShopProductType.Gold: return "gold";
			case eShopProductType.DP: return "dp";
			case eShopProductType.BP: return "bp";
			case eShopProductType.SP: return "sp";
			case eShopProductType.PP: return "pp";
			case eShopProductType.SimulationKey: return "simulation_ticket";
			case eShopProductType.InvenSlot: return "max_item_slot";
			}
			return null;
		}

		/// <summary>The row's price is spent and its goods added (a currency, an item or a hero); current_count is the goods' new count.</summary>
		public static void ShopBuy(object request, object response, Account account) {
			int shopIndex = ((ReqShopBuy)request).shop_index;
			JToken row = null;
			foreach (JToken each in Table(eTableType.Shop))
				if ((int)each["index"] == shopIndex)
					row = each;
			if (row == null)
				return;
			ResShopBuy res = (ResShopBuy)response;
			string coin = Goods((int)row["coin_type"]);
			int price = (int)(float)row["coin_amount"];
			if (coin != null)
				account.Add(coin, -price);
			if (coin == "cash")
				res.spend_cash = price;

			int productType = (int)row["product_type"];
			int amount = (int)row["product_amount"] + (int)row["product_amount_bonus"];
			string goods = Goods(productType);
			long count = 0;
			if (goods != null)
				count = account.Add(goods, amount);
			else if (productType == (int)eShopProductType.Item)
				res.item.Add((dralelor.Item)Filler.Build(typeof(dralelor.Item), account, account.AddItem((int)row["item_index"], amount), 1));
			else if (productType == (int)eShopProductType.Hero)
				res.hero.Add((Hero)Filler.Build(typeof(Hero), account, account.AddHero(account.Heroes.Count), 1));
			account.Set("current_count", (int)count);
		}

		/// <summary>The saved DP all go to the DP.</summary>
		public static void RechargeDP(object request, object response, Account account) {
			account.Add("dp", Convert.ToInt64(account.Get("save_dp") ?? 0));
			account.Set("save_dp", 0);
		}

		/// <summary>The account value a letter's attachment adds to.</summary>
		static string PostGoods(ePostAddType type) {
			switch (type) {
			case ePostAddType.Gold: return "gold";
			case ePostAddType.Jewel: return "cash";
			case ePostAddType.DP: return "dp";
			case ePostAddType.BP: return "bp";
			case ePostAddType.SP: return "sp";
			case ePostAddType.PP: return "pp";
			}
			return null;
		}

		/// <summary>The letters older than post_sn (all at first), count of them, newest first.</summary>
		public static void PostList(object request, object response, Account account) {
			ReqPostList req = (ReqPostList)request;
			ResPostList res = (ResPostList)response;
			for (int i = account.Posts.Count - 1; i >= 0 && res.post.Count < Math.Max(1, req.count); i--) {
				if (req.post_sn == 0 || Convert.ToInt64(account.Posts[i]["sn"]) < req.post_sn)
					res.post.Add((Post)Filler.Build(typeof(Post), account, account.Posts[i], 1));
			}
			res.total_count = account.Posts.Count;
		}

		/// <summary>The letter goes and its attachment is added; current_count is the new count of it.</summary>
		static void TakePost(long sn, Account account, out Dictionary<string, object> post) {
			post = account.Posts.Find(row => Convert.ToInt64(row["sn"]) == sn);
			if (post == null)
				return;
			account.Posts.Remove(post);
			string goods = PostGoods((ePostAddType)Convert.ToInt32(post["add_type"])) ?? StoneGoods(post);
			account.Set("current_count", goods != null ? (int)account.Add(goods, Convert.ToInt32(post["add_count"])) : 0);
		}

		public static void PostTake(object request, object response, Account account) {
			ResPostTake res = (ResPostTake)response;
			Dictionary<string, object> post;
			TakePost(((ReqPostTake)request).post_sn, account, out post);
			if (post == null)
				return;
			res.type = (eLetterAttachType)Convert.ToInt32(post["add_type"]);
			res.code = Convert.ToInt32(post["add_code"]);
			res.count = Convert.ToInt32(post["add_count"]);
		}

		/// <summary>Each letter asked for is taken; the gains are summed by kind.</summary>
		public static void PostTakeGroup(object request, object response, Account account) {
			ResPostTakeGroup res = (ResPostTakeGroup)response;
			foreach (long sn in ((ReqPostTakeGroup)request).post_sn) {
				Dictionary<string, object> post;
				TakePost(sn, account, out post);
				if (post == null)
					continue;
				int count = Convert.ToInt32(post["add_count"]);
				switch (PostGoods((ePostAddType)Convert.ToInt32(post["add_type"]))) {
				case "gold": res.gain_gold += count; break;
				case "cash": res.gain_cash += count; break;
				case "dp": res.gain_save_dp += count; break;
				case "bp": res.gain_bp += count; break;
				case "sp": res.gain_sp += count; break;
				case "pp": res.gain_pvp_point += count; break;
				}
				if (StoneGoods(post) != null) {
					for (int grade = res.gain_enchant_stone.Count; grade <= 6; grade++)
						res.gain_enchant_stone.Add(0);
					res.gain_enchant_stone[Util.GetHeroEnchantStoneGradeByItemIndex(Convert.ToInt32(post["add_code"]))] += count;
				}
			}
			// The enchant stones held, by grade 0..6.
			for (int grade = 0; grade <= 6 && res.gain_enchant_stone.Count > 0; grade++)
				res.current_enchant_stone.Add(Convert.ToInt32(account.Get("enchant_stone_" + grade) ?? 0));
		}

		/// <summary>The account value of a letter's enchant stones (held by grade); null for another letter.</summary>
		static string StoneGoods(Dictionary<string, object> post) {
			if (Convert.ToInt32(post["add_type"]) != (int)ePostAddType.HeroEnchantStone)
				return null;
			return "enchant_stone_" + Util.GetHeroEnchantStoneGradeByItemIndex(Convert.ToInt32(post["add_code"]));
		}

		/// <summary>A quest reported complete is kept until its reward is taken.</summary>
		public static void QuestComplete(object request, object response, Account account) {
			ReqQuestComplete req = (ReqQuestComplete)request;
			Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			row["sn"] = req.quest_sn;
			row["seq"] = req.quest_seq;
			account.Completed.Add(row);
		}

		/// <summary>
		/// The rewards (gold, jewels) of the completed quests of the group asked for (seq 0: every seq).
		/// No list of quests comes from the server, so the client numbers its groups -1, -2 … and a
		/// group's table rows are those of group_index -sn.
		/// </summary>
		static void Reward(Account account, long sn, int seq) {
			foreach (Dictionary<string, object> row in account.Completed.FindAll(c => (long)c["sn"] == sn && (seq == 0 || (int)c["seq"] == seq))) {
				account.Completed.Remove(row);
				foreach (JToken tableRow in Table(eTableType.Quest)) {
					if ((int)tableRow["group_index"] != -sn || (int)tableRow["group_seq"] != (int)row["seq"])
						continue;
					account.Add("gold", (int)tableRow["reward_gold"]);
					account.Add("cash", (int)tableRow["reward_jewel"]);
				}
			}
		}

		public static void QuestReward(object request, object response, Account account) {
			ReqQuestReward req = (ReqQuestReward)request;
			Reward(account, req.quest_sn, req.quest_seq);
		}

		public static void QuestRewardGroup(object request, object response, Account account) {
			foreach (long sn in ((ReqQuestRewardGroup)request).quest_sn)
				Reward(account, sn, 0);
		}

		/// <summary>
		/// The first list of a session counts a day of attendance: the day's reward (the first step
		/// of its row of the attendance table) goes to the letter box; the days so far are the logs.
		/// </summary>
		public static void AttendanceList(object request, object response, Account account) {
			ResAttendanceList res = (ResAttendanceList)response;
			bool first = account.Get("is_receive_reward") == null;
			int days = (int)(first ? account.Add("attendance_count", 1) : Convert.ToInt64(account.Get("attendance_count")));
			account.Set("is_receive_reward", first);
			if (first) {
				foreach (JToken row in Table(eTableType.Attendance)) {
					if ((int)row["day"] == days && (int)row["step"] == 1)
						account.AddPost(ePostAddType.Gold, 0, (int)row["reward_gold"]);
				}
			}
			for (int day = 1; day <= days; day++)
				res.logs.Add(new AttendanceLogSimple { day = day });
		}

		/// <summary>
		/// The login event: three days of gold; the first list of a session receives the next day,
		/// whose gold goes to the letter box.
		/// </summary>
		public static void LoginEventList(object request, object response, Account account) {
			ResLoginEventList res = (ResLoginEventList)response;
			bool first = account.Get("login_event_today") == null;
			long received = first ? account.Add("login_event_day", 1) : Convert.ToInt64(account.Get("login_event_day"));
			account.Set("login_event_today", true);
			res.title = "출석 이벤트";
			res.title_image = "";
			res.backgroud_image = "";
			for (int day = 1; day <= 3; day++) {
				LoginEventInfo info = new LoginEventInfo { value = day, item_type = (int)ePostAddType.GOLD, item_count = 500 * day, is_receive = day <= received };
				if (info.is_receive)
					info.receive_time = DateTime.Now.Ticks;
				res.list.Add(info);
				if (first && day == received)
					account.AddPost(ePostAddType.Gold, 0, info.item_count);
			}
		}
	}
}
