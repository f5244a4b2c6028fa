// Stand-in part of the game's server: the friend requests (list, find, add, accept, reject, delete, send stamina, visit) and the event, option and cheat requests, each making the plainest change to the account.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameServer {
	public static class FriendChanges {
		/// <summary>The friends (tab 0), the requests to this account (tab 1); no invites.</summary>
		public static void List(object request, object response, Account account) {
			long tab = Responder.Number(request, 0, "tab");
			Rows(response, "friends", account, tab == 0 ? account.Friends : tab == 1 ? account.FriendRequests : new List<Dictionary<string, object>>());
			account.Set("delete_frined_count", account.Get("delete_friend_count") ?? 0);
		}

		/// <summary>An empty name asks for the recommended players; a name finds the players whose nick holds it.</summary>
		public static void Find(object request, object response, Account account) {
			object nick;
			Filler.TryGetMember(request, "nick", out nick);
			string text = nick as string ?? "";
			List<Dictionary<string, object>> found = account.OtherUsers.FindAll(user => ((string)user["nick"]).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			Responder.SetMember(response, "is_recommand", text.Length == 0);
			Rows(response, "simple", account, found);
		}

		/// <summary>The request is sent: the player leaves the ones to find.</summary>
		public static void Add(object request, object response, Account account) {
			Dictionary<string, object> user = Take(account.OtherUsers, Responder.Number(request, 0, "friend_sn"));
			if (user != null)
				Responder.SetMember(response, "simple", Filler.Build(typeof(dralelor.FriendUserSimple), account, user, 1));
		}

		public static void Accept(object request, object response, Account account) {
			Dictionary<string, object> user = Take(account.FriendRequests, Responder.Number(request, 0, "friend_user_sn"));
			if (user == null)
				return;
			account.Friends.Add(user);
			Responder.SetMember(response, "friend", Filler.Build(typeof(dralelor.FriendUserSimple), account, user, 1));
		}

		public static void Reject(object request, object response, Account account) {
			Take(account.FriendRequests, Responder.Number(request, 0, "friend_user_sn"));
		}

		public static void Delete(object request, object response, Account account) {
			if (Take(account.Friends, Responder.Number(request, 0, "friend_sn")) != null)
				account.Add("delete_friend_count", 1);
		}

		/// <summary>The friend's last gift time becomes now; the day's count goes up.</summary>
		public static void SendDP(object request, object response, Account account) {
			Dictionary<string, object> user = account.Friends.Find(row => Convert.ToInt64(row["friend_sn"]) == Responder.Number(request, 0, "friend_sn"));
			if (user == null)
				return;
			user["lastest_dp_send_time"] = DateTime.Now.Ticks;
			account.Add("send_dp_count", 1);
			Responder.SetMember(response, "lastest_dp_send_time", user["lastest_dp_send_time"]);
		}

		/// <summary>A friend's room: the friend's heroes (another player's, as PvP's opponents: the account's own).</summary>
		public static void Visit(object request, object response, Account account) {
			Rows(response, "heros", account, FriendHeroes(request, account) ?? account.Heroes);
		}

		/// <summary>Each party of the friend: its 1 + 4 slots (slot 0 unused) hold the friend's four heroes.</summary>
		public static void PartyInfo(object request, object response, Account account) {
			List<Dictionary<string, object>> heroes = FriendHeroes(request, account);
			if (heroes == null) {
				Rows(response, "member", account, account.Party((int)Responder.Number(request, 0, "party_no")));
				return;
			}
			List<Dictionary<string, object>> slots = new List<Dictionary<string, object>>();
			for (int slot = 0; slot <= 4; slot++) {
				Dictionary<string, object> member = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				member["sn"] = slot >= 1 && slot <= heroes.Count ? heroes[slot - 1]["sn"] : 0L;
				member["ePartyFormation"] = 0;
				slots.Add(member);
			}
			Rows(response, "member", account, slots);
		}

		public static void HeroInfo(object request, object response, Account account) {
			Dictionary<string, object> hero = (FriendHeroes(request, account) ?? account.Heroes).Find(row => Convert.ToInt64(row["sn"]) == Responder.Number(request, 0, "friend_hero_sn"));
			if (hero != null)
				Responder.SetMember(response, "hero", Filler.Build(typeof(dralelor.Hero), account, hero, 1));
		}

		/// <summary>
		/// The heroes of the friend (or the player asking to be one) the request names (friend_sn): four of the kinds
		/// after the friend's number (friend 501: the 5th to 8th kinds), at the friend's level; made at the first visit,
		/// in none of the account's lists. Null for another player.
		/// </summary>
		static List<Dictionary<string, object>> FriendHeroes(object request, Account account) {
			long sn = Responder.Number(request, 0, "friend_sn");
			Dictionary<string, object> user = account.Friends.Find(row => Convert.ToInt64(row["friend_sn"]) == sn)
				?? account.FriendRequests.Find(row => Convert.ToInt64(row["friend_sn"]) == sn);
			if (user == null)
				return null;
			if (!user.ContainsKey("room_heroes")) {
				List<Dictionary<string, object>> heroes = new List<Dictionary<string, object>>();
				for (int i = 0; i < 4; i++) {
					Dictionary<string, object> hero = account.AddHero((int)(sn % 100) * 4 + i);
					account.Heroes.Remove(hero);
					hero["job_level"] = user["level"];
					heroes.Add(hero);
				}
				user["room_heroes"] = heroes;
			}
			return (List<Dictionary<string, object>>)user["room_heroes"];
		}

		/// <summary>The account's events; the first one is the notice.</summary>
		public static void EventList(object request, object response, Account account) {
			Rows(response, "event_list", account, account.Events);
			Dictionary<string, object> notice = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			notice["event_sn"] = account.Events.Count > 0 ? account.Events[0]["sn"] : 0L;
			notice["title_image"] = "";
			Responder.SetMember(response, "event_notice", Filler.Build(typeof(dralelor.EventNoticeInfo), account, notice, 1));
		}

		/// <summary>The player's state in the event: its prologue seen, the floors cleared in it and its PT (the event's values).</summary>
		public static void EventUserInfo(object request, object response, Account account) {
			Dictionary<string, object> user = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			user["prologue"] = true;
			Dictionary<string, object> evt = Event(request, account);
			user["max_floor"] = evt != null && evt.ContainsKey("max_floor") ? evt["max_floor"] : 1;
			user["pt"] = evt != null && evt.ContainsKey("pt") ? evt["pt"] : 0;
			WaveChanges.EventGiantBoss(user, account);
			Responder.SetMember(response, "event_user", Filler.Build(typeof(dralelor.EventUser), account, user, 1));
		}

		/// <summary>
		/// The event tower's floors: the tower's own (the Dungeon rows of the normal tower, DataTable/12.json), each
		/// with its row's name, DP and limits; and the goods of the event's merchant.
		/// </summary>
		public static void EventDungeonList(object request, object response, Account account) {
			List<Dictionary<string, object>> floors = new List<Dictionary<string, object>>();
			foreach (Newtonsoft.Json.Linq.JToken row in ShopChanges.Table(eTableType.Dungeon)) {
				if ((int)row["tower_type"] != (int)eTowerType.Normal)
					continue;
				Dictionary<string, object> floor = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				floor["floor"] = (int)row["floor"];
				floor["dungeon_setup_index"] = (int)row["index"];
				floor["floor_name"] = (string)row["scenario_name"];
				floor["need_dp"] = (int)row["dp"];
				floor["limit_footprint_rate"] = (int)row["limit_footprint_rate"];
				floor["limit_battle_turn"] = (int)row["limit_battle_turn"];
				floors.Add(floor);
			}
			Rows(response, "dungeon_list", account, floors);
			Dictionary<string, object> evt = Event(request, account);
			if (evt != null && evt.ContainsKey("npc"))
				Rows(response, "npc_list", account, (List<Dictionary<string, object>>)evt["npc"]);
		}

		/// <summary>
		/// An event floor cleared: the noticed event's (the first) next floor counts as cleared; its gold, PT and the
		/// player's experience as a tower floor's (DungeonChanges), and the gold of each box picked up, are added.
		/// </summary>
		public static void EventDungeonResult(object request, object response, Account account) {
			dralelor.ResEventDungeonResult res = (dralelor.ResEventDungeonResult)response;
			Dictionary<string, object> evt = account.Events[0];
			res.event_sn = Convert.ToInt64(evt["sn"]);
			res.clear_floor = Convert.ToInt32(evt.ContainsKey("max_floor") ? evt["max_floor"] : 0) + 1;
			evt["max_floor"] = res.clear_floor;
			res.is_all_clear_monster = true;
			res.gainGold = DungeonChanges.RewardGold;
			account.Add("gold", DungeonChanges.RewardGold);
			foreach (int id in ((dralelor.ReqEventDungeonResult)request).treasure_box) {
				dralelor.TreasureBoxReward box = new dralelor.TreasureBoxReward { id = id, box_type = dralelor.eTreasureBoxType.WOOD };
				box.reward.Add(new dralelor.Reward { type = dralelor.eRewardType.Gold, count = DungeonChanges.BoxGold });
				res.treasureBoxReward.Add(box);
				account.Add("gold", DungeonChanges.BoxGold);
			}
			res.gain_pt = EventPT;
			res.current_pt = Convert.ToInt32(evt.ContainsKey("pt") ? evt["pt"] : 0) + EventPT;
			evt["pt"] = res.current_pt;
			res.gainUserExp = DungeonChanges.RewardUserExp;
			res.currentUserExp = (int)account.Add("exp", DungeonChanges.RewardUserExp);
			res.current_enchant_stone.AddRange(new int[Constants.STONE_MAX + 1]);
		}

		/// <summary>The PT an event floor cleared brings.</summary>
		public const int EventPT = 10;

		/// <summary>The account's event the request names (event_sn).</summary>
		static Dictionary<string, object> Event(object request, Account account) {
			return account.Events.Find(row => Convert.ToInt64(row["sn"]) == Responder.Number(request, 0, "event_sn"));
		}

		/// <summary>New letters and friend requests waiting.</summary>
		public static void NewEventCount(object request, object response, Account account) {
			Responder.SetMember(response, "add_friend_count", account.FriendRequests.Count);
		}

		/// <summary>The cheat adds (or takes) the value to the account's amount of its kind and answers the new amount.</summary>
		public static void Cheat(object request, object response, Account account) {
			object type;
			Filler.TryGetMember(request, "type", out type);
			string name = null;
			switch (type is dralelor.eCheat ? (dralelor.eCheat)type : dralelor.eCheat.eCheat_Element) {
			case dralelor.eCheat.eCheat_Gold: name = "gold"; break;
			case dralelor.eCheat.eCheat_Jewel: name = "cash"; break;
			case dralelor.eCheat.eCheat_BP: name = "bp"; break;
			case dralelor.eCheat.eCheat_DP: name = "dp"; break;
			}
			long value = Responder.Number(request, 0, "value");
			object isAdd;
			Filler.TryGetMember(request, "is_add", out isAdd);
			if (name != null)
				value = account.Add(name, isAdd is bool && (bool)isAdd ? value : -value);
			// The response echoes the request's members, so the request carries the new amount.
			Responder.SetMember(request, "value", (int)value);
		}

		static Dictionary<string, object> Take(List<Dictionary<string, object>> rows, long sn) {
			Dictionary<string, object> user = rows.Find(row => Convert.ToInt64(row["friend_sn"]) == sn);
			if (user != null)
				rows.Remove(user);
			return user;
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
