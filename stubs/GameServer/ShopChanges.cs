// Stand-in of the game's server: the account changes of the shop, the letter box, quests, achievements and attendance, each the plainest one.
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class ShopChanges {
		/// <summary>A row of the game's data table (DataTable/n.json under the engine's Resources) by its index, or null.</summary>
		static JToken TableRow(eTableType table, int index) {
			string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", (int)table + ".json");
			if (!System.IO.File.Exists(file))
				return null;
			foreach (JToken row in JArray.Parse(System.IO.File.ReadAllText(file)))
				if ((int)row["index"] == index)
					return row;
			return null;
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
			}
			return null;
		}

		/// <summary>The row's price is spent and its goods added (a currency, an item or a hero); current_count is the goods' new count.</summary>
		public static void ShopBuy(object request, object response, Account account) {
			JToken row = TableRow(eTableType.Shop, ((ReqShopBuy)request).shop_index);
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
		static long TakePost(long sn, Account account, out Dictionary<string, object> post) {
			post = account.Posts.Find(row => Convert.ToInt64(row["sn"]) == sn);
			if (post == null)
				return 0;
			account.Posts.Remove(post);
			string goods = PostGoods((ePostAddType)Convert.ToInt32(post["add_type"]));
			long count = goods != null ? account.Add(goods, Convert.ToInt32(post["add_count"])) : 0;
			account.Set("current_count", (int)count);
			return count;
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
			}
		}
	}
}
