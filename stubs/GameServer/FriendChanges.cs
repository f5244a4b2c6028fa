// Stand-in part of the game's server: the friend requests (list, find, add, accept, reject, delete, send stamina, visit), each making the plainest change to the account's friend rows.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameServer {
	public static class FriendChanges {
		/// <summary>The friends (tab 0), the requests to this account (tab 1); no invites.</summary>
		public static void List(object request, object response, Account account) {
			long tab = Number(request, "tab");
			Rows(response, "friends", account, tab == 0 ? account.Friends : tab == 1 ? account.FriendRequests : new List<Dictionary<string, object>>());
			account.Set("delete_frined_count", account.Get("delete_friend_count") ?? 0);
		}

		/// <summary>An empty name asks for the recommended players; a name finds the players whose nick holds it.</summary>
		public static void Find(object request, object response, Account account) {
			object nick;
			Filler.TryGetMember(request, "nick", out nick);
			string text = nick as string ?? "";
			List<Dictionary<string, object>> found = account.OtherUsers.FindAll(user => ((string)user["nick"]).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			Set(response, "is_recommand", text.Length == 0);
			Rows(response, "simple", account, found);
		}

		/// <summary>The request is sent: the player leaves the ones to find.</summary>
		public static void Add(object request, object response, Account account) {
			Dictionary<string, object> user = Take(account.OtherUsers, Number(request, "friend_sn"));
			if (user != null)
				Set(response, "simple", Filler.Build(typeof(dralelor.FriendUserSimple), account, user, 1));
		}

		public static void Accept(object request, object response, Account account) {
			Dictionary<string, object> user = Take(account.FriendRequests, Number(request, "friend_user_sn"));
			if (user == null)
				return;
			account.Friends.Add(user);
			Set(response, "friend", Filler.Build(typeof(dralelor.FriendUserSimple), account, user, 1));
		}

		public static void Reject(object request, object response, Account account) {
			Take(account.FriendRequests, Number(request, "friend_user_sn"));
		}

		public static void Delete(object request, object response, Account account) {
			if (Take(account.Friends, Number(request, "friend_sn")) != null)
				account.Add("delete_friend_count", 1);
		}

		/// <summary>The friend's last gift time becomes now; the day's count goes up.</summary>
		public static void SendDP(object request, object response, Account account) {
			Dictionary<string, object> user = account.Friends.Find(row => Convert.ToInt64(row["friend_sn"]) == Number(request, "friend_sn"));
			if (user == null)
				return;
			user["lastest_dp_send_time"] = DateTime.Now.Ticks;
			account.Add("send_dp_count", 1);
			Set(response, "lastest_dp_send_time", user["lastest_dp_send_time"]);
		}

		/// <summary>A friend's room shows the account's own heroes in place of the friend's.</summary>
		public static void Visit(object request, object response, Account account) {
			Rows(response, "heros", account, account.Heroes);
		}

		public static void PartyInfo(object request, object response, Account account) {
			Rows(response, "member", account, account.Party((int)Number(request, "party_no")));
		}

		public static void HeroInfo(object request, object response, Account account) {
			Dictionary<string, object> hero = account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == Number(request, "friend_hero_sn"));
			if (hero != null)
				Set(response, "hero", Filler.Build(typeof(dralelor.Hero), account, hero, 1));
		}

		static Dictionary<string, object> Take(List<Dictionary<string, object>> rows, long sn) {
			Dictionary<string, object> user = rows.Find(row => Convert.ToInt64(row["friend_sn"]) == sn);
			if (user != null)
				rows.Remove(user);
			return user;
		}

		static long Number(object message, string name) {
			object value;
			return Filler.TryGetMember(message, name, out value) && value is IConvertible ? Convert.ToInt64(value) : 0;
		}

		static void Set(object message, string name, object value) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(message.GetType()))
				if (member.Name == name)
					Filler.TrySet(message, member, value);
		}

		/// <summary>The response's list of that name gets one contract object a row.</summary>
		static void Rows(object response, string name, Account account, List<Dictionary<string, object>> rows) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(response.GetType())) {
				Type element = Filler.ListElement(Filler.MemberType(member));
				IList list = member.Name == name && element != null ? Filler.GetValue(response, member) as IList : null;
				if (list == null)
					continue;
				foreach (Dictionary<string, object> row in rows)
					list.Add(Filler.Build(element, account, row, 1));
			}
		}
	}
}
