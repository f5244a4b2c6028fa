// Stand-in of the game's server: the achievements (the account's groups, counted from its records, completed and rewarded); no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class AchieveChanges {
		/// <summary>
		/// The account's groups, one for each group_index of the Achievement table, made at the first request
		/// (sn: the account's next), counted anew at each: a row's count, and its complete bit (1 &lt;&lt; group_seq - 1)
		/// once the count meets the row (req_func_value1, the count the client shows as needed).
		/// </summary>
		static List<Dictionary<string, object>> Groups(Account account) {
			foreach (JToken row in ShopChanges.Table(eTableType.Achievement)) {
				Dictionary<string, object> group = account.Achieves.Find(each => (int)each["group_index"] == (int)row["group_index"]);
				if (group == null) {
					group = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					group["sn"] = account.NextSn();
					group["group_index"] = (int)row["group_index"];
					group["complete_bit"] = 0;
					group["reward_bit"] = 0;
					account.Achieves.Add(group);
				}
				group["current_count"] = Count(account, row);
				if ((int)group["current_count"] >= (int)row["req_func_value1"])
					group["complete_bit"] = (int)group["complete_bit"] | Bit(row);
			}
			return account.Achieves;
		}

		/// <summary>The group of that sn, counted; null for an sn the account has no group of.</summary>
		static Dictionary<string, object> Group(Account account, long sn) {
			return Groups(account).Find(group => (long)group["sn"] == sn);
		}

		static int Bit(JToken row) {
			return 1 << ((int)row["group_seq"] - 1);
		}

		/// <summary>
		/// A chapter's clear (ClearChapter: the normal tower's floors req_func_value1 to req_func_value2, as the
		/// tower's map finds it) counts 1 when the account's floors hold each of them cleared; nothing else is counted.
		/// </summary>
		static int Count(Account account, JToken row) {
			if ((int)row["req_func"] != (int)eAchievementReqType.ClearChapter)
				return 0;
			for (int floor = (int)row["req_func_value1"]; floor <= (int)row["req_func_value2"]; floor++)
				if (!account.Floors.Exists(each => Convert.ToInt32(each["floor_code"]) == floor && (bool)each["is_clear"]))
					return 0;
			return 1;
		}

		/// <summary>The table rows of the group that are complete and not rewarded (the one of seq, or all for seq 0).</summary>
		static List<JToken> Ready(Dictionary<string, object> group, int seq) {
			List<JToken> rows = new List<JToken>();
			foreach (JToken row in ShopChanges.Table(eTableType.Achievement)) {
				if (group == null || (int)row["group_index"] != (int)group["group_index"] || (seq != 0 && (int)row["group_seq"] != seq))
					continue;
				if (((int)group["complete_bit"] & Bit(row)) != 0 && ((int)group["reward_bit"] & Bit(row)) == 0)
					rows.Add(row);
			}
			return rows;
		}

		/// <summary>The row's reward (gold, jewels, DP, as the client adds them) is given and its reward bit set.</summary>
		static void Give(Account account, Dictionary<string, object> group, JToken row) {
			account.Add("gold", (int)row["reward_gold"]);
			account.Add("cash", (int)row["reward_jewel"]);
			account.Add("dp", (int)row["reward_dp"]);
			group["reward_bit"] = (int)group["reward_bit"] | Bit(row);
		}

		static AchieveSimple Simple(Account account, Dictionary<string, object> group) {
			return (AchieveSimple)Filler.Build(typeof(AchieveSimple), account, group, 1);
		}

		public static void List(object request, object response, Account account) {
			foreach (Dictionary<string, object> group in Groups(account))
				((ResAchieveList)response).achieve.Add(Simple(account, group));
		}

		/// <summary>The group of the achievement reported complete, as counted.</summary>
		public static void Complete(object request, object response, Account account) {
			Dictionary<string, object> group = Group(account, ((ReqAchieveComplete)request).achieve_sn);
			if (group != null)
				((ResAchieveComplete)response).achieve = Simple(account, group);
		}

		/// <summary>The achievement's reward; FAIL when it is not complete or already taken.</summary>
		public static void Reward(object request, object response, Account account) {
			ReqAchieveReward req = (ReqAchieveReward)request;
			Dictionary<string, object> group = Group(account, req.achieve_sn);
			List<JToken> rows = Ready(group, req.achieve_seq);
			if (rows.Count == 0)
				((ResAchieveReward)response).result = ResAchieveReward.ResultCode.FAIL;
			foreach (JToken row in rows)
				Give(account, group, row);
		}

		/// <summary>The rewards of the complete rows of each group asked for; FAIL (nothing given) when a group has none to take.</summary>
		public static void RewardGroup(object request, object response, Account account) {
			List<Dictionary<string, object>> groups = new List<Dictionary<string, object>>();
			foreach (long sn in ((ReqAchieveRewardGroup)request).achieve_sn) {
				Dictionary<string, object> group = Group(account, sn);
				if (Ready(group, 0).Count == 0) {
					((ResAchieveRewardGroup)response).result = ResAchieveRewardGroup.ResultCode.FAIL;
					return;
				}
				groups.Add(group);
			}
			foreach (Dictionary<string, object> group in groups)
				foreach (JToken row in Ready(group, 0))
					Give(account, group, row);
		}
	}
}
