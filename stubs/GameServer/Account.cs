// Stand-in of the game's server: the one in-memory account (user values by field name, heroes, items, floors) that the requests read and change.
using System;
using System.Collections.Generic;

namespace GameServer {
	/// <summary>
	/// Values are kept by the protocol's field names (lower case), so a response field takes the
	/// account value of the same name. Heroes, items and floors are rows of named values.
	/// </summary>
	public class Account {
		public readonly object Lock = new object();
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		public readonly List<Dictionary<string, object>> Heroes = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Items = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Floors = new List<Dictionary<string, object>>();
		/// <summary>The letters in the letter box: sn, add_type (ePostAddType), add_code, add_count, message, sender_nick, expire_time.</summary>
		public readonly List<Dictionary<string, object>> Posts = new List<Dictionary<string, object>>();
		/// <summary>The quests reported complete and not yet rewarded: sn (of the quest group), seq.</summary>
		public readonly List<Dictionary<string, object>> Completed = new List<Dictionary<string, object>>();
		/// <summary>The achievement groups: sn, group_index, current_count, complete_bit and reward_bit (a bit a row, group_seq - 1).</summary>
		public readonly List<Dictionary<string, object>> Achieves = new List<Dictionary<string, object>>();
		/// <summary>Each party's slots by party number: slot 0 unused, then one row (sn, ePartyFormation) a member.</summary>
		public readonly Dictionary<int, List<Dictionary<string, object>>> Parties = new Dictionary<int, List<Dictionary<string, object>>>();
		/// <summary>Other players as friend rows (friend_sn, nick, level …): the friends, the requests to this account, and the others to find.</summary>
		public readonly List<Dictionary<string, object>> Friends = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> FriendRequests = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> OtherUsers = new List<Dictionary<string, object>>();
		/// <summary>The running events (sn, type, title …); the first one is noticed after the login.</summary>
		public readonly List<Dictionary<string, object>> Events = new List<Dictionary<string, object>>();
		/// <summary>
		/// The running event summon: event_summon_sn, type (eEventSummonType), steps (the jewels and the heroes of
		/// each button, step-up step or roulette slot), step (the step or slot reached), button_count (each button's presses).
		/// </summary>
		public readonly Dictionary<string, object> EventSummon = Row("event_summon_sn", 1L);
		long _nextSn = 1000;

		public Account() {
			Set("id", "guest");
			Set("nick", "Guest");
			Set("gold", 10000);
			Set("cash", 500);
			Set("free_cash", 500);
			Set("user_level", 1);
			Set("exp", 0);
			Set("max_party", 3);
			Set("dp", 30);
			Set("save_dp", 20);
			Set("bp", 5);
			Set("sp", 5);
			Set("max_hero_slot", 50);
			Set("max_item_slot", 100);
			Set("cp", 0);
			Set("boss_key", 3);
			Set("max_floor", 3);
			Set("lastest_floor", 3);
			// The scenarios seen: the prologue and epilogue of each floor cleared (1 and 2).
			Set("scenario_prologue", 2);
			Set("scenario_epilogue", 2);
			Set("party_no", 1);
			// The last RS of the previous PvP season, whose reward is not taken yet.
			Set("preRS", 1500);
			Set("channels", new List<string> { "P3Chat0", "P3Chat1" });
			Set("element", new List<int> { 0, 5, 5, 5, 5, 5, 5 });
			// A new player: the tutorial starts after the login (a test past it sets eTutorialType._End).
			Set("tutorial_flag", 0);
			// A returning player's tutorial step when the start names one (P3_TUTORIAL_FLAG=9999: past the tutorial).
			int tutorialFlag;
			if (int.TryParse(Environment.GetEnvironmentVariable("P3_TUTORIAL_FLAG"), out tutorialFlag))
				Set("tutorial_flag", tutorialFlag);

			for (int i = 0; i < 3; i++)
				AddHero(i);
			AddItem(1, 5);
			AddItem(2, 3);
			for (int code = 3; code <= 7; code++)
				AddItem(code, 1);
			// The second ring enchanted twice: its one bonus stat is drawn anew by a retry enchant.
			Items[3]["enchant_level"] = 2;
			for (int floor = 1; floor <= 3; floor++)
				AddFloor(floor, floor < 3);
			// A fourth member (kind 6) with skills that can be enchanted.
			AddHero(5);
			for (int party = 0; party <= 3; party++)
				Party(party);
			AddPost(dralelor.ePostAddType.Gold, 0, 1000);
			AddPost(dralelor.ePostAddType.Jewel, 0, 50);
			AddPost(dralelor.ePostAddType.BP, 0, 3);
			// Enchant stones of the first grade (item 100), kept on the account by grade once taken.
			AddPost(dralelor.ePostAddType.HeroEnchantStone, 100, 10);
			Friends.Add(User(501, "Aria", 12));
			Friends.Add(User(502, "Bran", 8));
			FriendRequests.Add(User(503, "Cyra", 5));
			OtherUsers.Add(User(504, "Dorin", 3));
			OtherUsers.Add(User(505, "Elna", 7));
			// Heroes out of the parties, which the hero panels may use up (level up, evolution, release).
			foreach (int n in new int[] { 0, 0, 1, 1, 2 })
				AddHero(n);
			// One of the first kind at the level and enchant level an evolution asks for.
			Dictionary<string, object> grown = AddHero(0);
			grown["job_level"] = 30;
			grown["enchant_level"] = 5;
			// One of grade 5, whose second ring slot can be opened.
			AddHero(4);
			// One more hero in no party (kind 7), whose skills a party member can learn.
			AddHero(6);
			// A sale event summon; P3_EVENT_SUMMON_TYPE names another kind (2: step-up, 3: roulette).
			int eventSummonType;
			EventSummon["type"] = int.TryParse(Environment.GetEnvironmentVariable("P3_EVENT_SUMMON_TYPE"), out eventSummonType) ? eventSummonType : (int)dralelor.eEventSummonType.SALE;
			EventSummon["steps"] = new List<int[]> { new int[] { 30, 1 }, new int[] { 60, 2 }, new int[] { 270, 10 } };
			EventSummon["step"] = 0;
			EventSummon["button_count"] = new int[4];
			Dictionary<string, object> tower = Row("sn", 1L);
			tower["type"] = (int)dralelor.eEventType.AC_DUNGEON;
			tower["title"] = "Event Tower";
			tower["custom_event_battle_count"] = 5;
			tower["title_image"] = "";
			tower["pt_image"] = "";
			// The floors cleared in the event (as in the tower, the first two), the player's PT in it, and its
			// merchant's goods (EventDungeonNpcInfo rows: gold, then jewels, for PT).
			tower["max_floor"] = 2;
			tower["pt"] = 50;
			tower["npc"] = new List<Dictionary<string, object>> { Goods(1, dralelor.ePostAddType.Gold, 1000, 10), Goods(2, dralelor.ePostAddType.Jewel, 20, 30) };
			Events.Add(tower);
			Dictionary<string, object> shop = Row("sn", 2L);
			shop["type"] = (int)dralelor.eEventType.NPC_SHOP;
			shop["title"] = "Event Shop";
			shop["title_image"] = "";
			shop["pt_image"] = "";
			Events.Add(shop);
		}

		public void Set(string name, object value) {
			Values[name] = value;
		}

		public object Get(string name) {
			object value;
			Values.TryGetValue(name, out value);
			return value;
		}

		public long NextSn() {
			return ++_nextSn;
		}

		/// <summary>
		/// The heroes the account can get: index and default skills of each row of the game's
		/// character table (DataTable/8.json under the engine's Resources), or three plain ones.
		/// </summary>
		public static int[][] Kinds = LoadKinds();

		static int[][] LoadKinds() {
			List<int[]> kinds = new List<int[]>();
			try {
				string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", (int)eTableType.Character + ".json");
				if (System.IO.File.Exists(file)) {
					foreach (Newtonsoft.Json.Linq.JToken row in Newtonsoft.Json.Linq.JArray.Parse(System.IO.File.ReadAllText(file)))
						kinds.Add(new int[] { (int)row["index"], (int?)row["default_skill_type"] ?? 1, (int?)row["default_skill_type2"] ?? 2 });
				}
			}
			catch (Exception e) {
				GameServerHost.Log("character table not read: " + e.Message);
			}
			if (kinds.Count == 0)
				for (int index = 1; index <= 3; index++)
					kinds.Add(new int[] { index, 1, 2 });
			return kinds.ToArray();
		}

		/// <summary>A new hero of the n-th kind (counted round the kinds).</summary>
		public Dictionary<string, object> AddHero(int n) {
			int[] kind = Kinds[n % Kinds.Length];
			Dictionary<string, object> hero = Row("sn", NextSn());
			hero["job_index"] = kind[0];
			hero["skill1"] = Row("index", kind[1]);
			hero["skill2"] = Row("index", kind[2]);
			hero["job_level"] = 1;
			hero["element_level"] = 1;
			hero["exp"] = 0;
			Dictionary<string, object> stat = Row("hp", 100);
			stat["max_hp"] = 100;
			stat["attack"] = 10;
			stat["defence"] = 5;
			stat["attack_speed"] = 100;
			stat["critical"] = 5;
			stat["evade"] = 5;
			hero["stat"] = stat;
			hero["prev_stat"] = Row("hp", 0);
			Heroes.Add(hero);
			return hero;
		}

		/// <summary>The party's 1 + 4 slots; a new party holds the first heroes.</summary>
		public List<Dictionary<string, object>> Party(int partyNo) {
			List<Dictionary<string, object>> slots;
			if (Parties.TryGetValue(partyNo, out slots))
				return slots;
			slots = new List<Dictionary<string, object>>();
			for (int slot = 0; slot <= 4; slot++) {
				Dictionary<string, object> member = Row("sn", slot >= 1 && slot <= Heroes.Count ? Heroes[slot - 1]["sn"] : 0L);
				member["ePartyFormation"] = 0;
				slots.Add(member);
			}
			Parties[partyNo] = slots;
			return slots;
		}

		public Dictionary<string, object> AddFloor(int floorCode, bool isClear) {
			Dictionary<string, object> floor = Row("floor_code", floorCode);
			floor["is_clear"] = isClear;
			floor["is_all_clear_monster"] = isClear;
			Floors.Add(floor);
			return floor;
		}

		public Dictionary<string, object> AddItem(int code, int count) {
			foreach (Dictionary<string, object> row in Items) {
				if (Convert.ToInt32(row["code"]) == code) {
					row["count"] = Convert.ToInt32(row["count"]) + count;
					return row;
				}
			}
			Dictionary<string, object> item = Row("sn", NextSn());
			item["code"] = code;
			item["count"] = count;
			Items.Add(item);
			return item;
		}

		public Dictionary<string, object> AddPost(dralelor.ePostAddType type, int code, int count) {
			Dictionary<string, object> post = Row("sn", NextSn());
			post["add_type"] = (int)type;
			post["add_code"] = code;
			post["add_count"] = count;
			post["message"] = "Welcome";
			post["sender_nick"] = "GM";
			post["expire_time"] = DateTime.Now.AddDays(7).Ticks;
			Posts.Add(post);
			return post;
		}

		/// <summary>Adds delta to a number value (gold, cash, exp …), never below zero.</summary>
		public long Add(string name, long delta) {
			long value = Math.Max(0, Convert.ToInt64(Get(name) ?? 0L) + delta);
			object old = Get(name);
			Set(name, old is int ? (object)(int)value : value);
			return value;
		}

		/// <summary>One of an event merchant's goods: count of the reward type for need_pt PT.</summary>
		static Dictionary<string, object> Goods(long sn, dralelor.ePostAddType type, int count, int needPt) {
			Dictionary<string, object> goods = Row("sn", sn);
			goods["reward_type"] = (int)type;
			goods["reward_count"] = count;
			goods["need_pt"] = needPt;
			goods["npc_image"] = "";
			goods["message"] = "Welcome to the event shop!";
			return goods;
		}

		static Dictionary<string, object> User(long sn, string nick, int level) {
			Dictionary<string, object> user = Row("friend_sn", sn);
			user["nick"] = nick;
			user["level"] = level;
			user["lastest_login_time"] = DateTime.Now.Ticks;
			return user;
		}

		static Dictionary<string, object> Row(string key, object value) {
			Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			row[key] = value;
			return row;
		}
	}
}
