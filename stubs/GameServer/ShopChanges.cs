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
	}
}
