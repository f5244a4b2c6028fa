// Stand-in of the game's server: answers one game request with its response contract (same name, RES_ for REQ_), filled from the account; a few requests change the account.
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace GameServer {
	public static class Responder {
		delegate void Change(object request, object response, Account account);

		/// <summary>The requests that change the account, by protocol name; every other request only reads it.</summary>
		static readonly Dictionary<string, Change> s_Changes = new Dictionary<string, Change> {
			{ "LOGIN", SignIn },
			{ "PLUG_LOGIN", SignIn },
			{ "GAME_LOGIN", SignIn },
			{ "CREATE_USER", SignIn },
			{ "CHANGE_NICK", ChangeNick },
			{ "ELEMENT_SUMMON", Summon },
			{ "SHOP_BUY", ShopChanges.ShopBuy },
			{ "RECHARGE_DP", ShopChanges.RechargeDP },
			{ "POST_LIST", ShopChanges.PostList },
			{ "POST_TAKE", ShopChanges.PostTake },
			{ "POST_TAKE_GROUP", ShopChanges.PostTakeGroup },
			{ "SHOP_SELL", ItemChanges.Sell },
			{ "ITEM_EQUIP", ItemChanges.Equip },
			{ "ITEM_UNEQUIP", ItemChanges.UnEquip },
			{ "ITEM_ENCHANT", ItemChanges.Enchant },
			{ "ITEM_RETRY_ENCHANT", ItemChanges.RetryEnchant },
			{ "ITEM_FORWARD", ItemChanges.Forward },
			{ "EVENT_SUMMON_INFO", ItemChanges.EventSummonInfo },
			{ "EVENT_SUMMON", ItemChanges.EventSummon },
			{ "EVENT_STEP_SUMMON", ItemChanges.EventStepSummon },
			{ "EVENT_SUMMON_FOR_ROULETTE", ItemChanges.EventSummonForRoulette },
			{ "QUEST_COMPLETE", ShopChanges.QuestComplete },
			{ "QUEST_REWARD", ShopChanges.QuestReward },
			{ "QUEST_REWARD_GROUP", ShopChanges.QuestRewardGroup },
			{ "ACHIEVE_LIST", AchieveChanges.List },
			{ "ACHIEVE_COMPLETE", AchieveChanges.Complete },
			{ "ACHIEVE_REWARD", AchieveChanges.Reward },
			{ "ACHIEVE_REWARD_GROUP", AchieveChanges.RewardGroup },
			{ "ATTENDANCE_LIST", ShopChanges.AttendanceList },
			{ "LOGIN_EVENT_LIST", ShopChanges.LoginEventList },
			{ "DUNGEON_FLOOR_RESULT", DungeonChanges.FloorResult },
			{ "DUNGEON_FLOOR_UP", DungeonChanges.FloorUp },
			{ "CHAT_CHANNEL_JOIN", JoinChannel },
			{ "CHAT_CHANNEL_CHANGE", JoinChannel },
			{ "BASE_TABLE", BaseTable },
			{ "PARTY_INFO", PartyInfo },
			{ "SET_PARTY", SetParty },
			{ "TUTORIAL_REWARD", TutorialChanges.Reward },
			{ "FRIEND_LIST", FriendChanges.List },
			{ "FIND_FRIEND", FriendChanges.Find },
			{ "ADD_FRIEND", FriendChanges.Add },
			{ "FRIEND_ACCEPT", FriendChanges.Accept },
			{ "FRIEND_REJECT", FriendChanges.Reject },
			{ "DEL_FRIEND", FriendChanges.Delete },
			{ "FRIEND_SEND_DP", FriendChanges.SendDP },
			{ "FRIEND_VISIT", FriendChanges.Visit },
			{ "FRIEND_PARTY_INFO", FriendChanges.PartyInfo },
			{ "FRIEND_HERO_INFO", FriendChanges.HeroInfo },
			{ "HERO_LEVEL_UP", HeroChanges.LevelUp },
			{ "HERO_EVOLUTION", HeroChanges.Evolution },
			{ "HERO_ENCHANT", HeroChanges.Enchant },
			{ "HERO_WAKE_UP", HeroChanges.WakeUp },
			{ "HERO_ELEMENT_ENCHANT", HeroChanges.ElementEnchant },
			{ "OPEN_EQUIP_SLOT", HeroChanges.OpenEquipSlot },
			{ "ETHER_CONVERTION", HeroChanges.EtherConvertion },
			{ "HERO_OUT", HeroChanges.Out },
			{ "HERO_OUT_GROUP", HeroChanges.OutGroup },
			{ "SKILL_ENCHANT", SkillChanges.Enchant },
			{ "SKILL_RETRY_ENCHANT", SkillChanges.RetryEnchant },
			{ "SKILL_LEARN", SkillChanges.Learn },
			{ "EVENT_LIST", FriendChanges.EventList },
			{ "NEW_EVENT_COUNT", FriendChanges.NewEventCount },
			{ "EVENT_USER_INFO", FriendChanges.EventUserInfo },
			{ "EVENT_DUNGEON_LIST", FriendChanges.EventDungeonList },
			{ "EVENT_DUNGEON_RESULT", FriendChanges.EventDungeonResult },
			{ "CHEAT", FriendChanges.Cheat },
			{ "USER_SKILL_ADD", SkillChanges.UserSkillAdd },
			{ "USER_SKILL_RESET", SkillChanges.UserSkillReset },
			{ "ASSIST_LIST", SkillChanges.AssistList },
			{ "DUNGEON_FLOOR_IN_NEW", DungeonChanges.FloorInNew },
			{ "DUNGEON_BATTLE_START", DungeonChanges.BattleStart },
			{ "REVIVAL", DungeonChanges.Revival },
			{ "SIMULATION", BattleChanges.Simulation },
			{ "HERO_COLLECTION", HeroChanges.Collection },
			{ "INVENTORY_ITEM_USE", HeroChanges.ItemUse },
			{ "ABYSS_DUNGEON_INFO", BossChanges.AbyssDungeonInfo },
			{ "GIANT_BOSS_INFO", BossChanges.GiantBossInfo },
			{ "ABYSS_DUNGEON_IN", BossChanges.AbyssDungeonIn },
			{ "ABYSS_DUNGEON_GIVE_UP", BossChanges.AbyssDungeonGiveUp },
			{ "ABYSS_DUNGEON_BATTLE_INFO", WaveChanges.AbyssDungeonBattleInfo },
			{ "ABYSS_DUNGEON_RESULT", WaveChanges.AbyssDungeonResult },
			{ "GIANT_BOSS_IN", WaveChanges.GiantBossIn },
			{ "GIANT_BOSS_BATTLE_INFO", WaveChanges.GiantBossBattleInfo },
			{ "GIANT_BOSS_BATTLE_RESULT", WaveChanges.GiantBossBattleResult },
			{ "EVENT_DUNGEON_GIANT_BOSS_IN", WaveChanges.EventGiantBossIn },
			{ "EVENT_DUNGEON_GIANT_BOSS_BATTLE_INFO", WaveChanges.GiantBossBattleInfo },
			{ "EVENT_DUNGEON_GIANT_BOSS_BATTLE_RESULT", WaveChanges.GiantBossBattleResult },
			{ "BOSS_LIST", BossChanges.BossList },
			{ "PVP_MATCHING", BossChanges.PvPMatching },
			{ "SUPER_BOSS_IN", BossChanges.SuperBossIn },
			{ "SUPER_BOSS_BATTLE_START", BossChanges.SuperBossBattleStart },
			{ "DEVIL_CASTLE_INFO", CastleChanges.Info },
			{ "DEVIL_CASTLE_PARTY_INFO", CastleChanges.PartyInfo },
			{ "DEVIL_CASTLE_SET_PARTY", CastleChanges.SetParty },
			{ "DEVIL_CASTLE_ON", CastleChanges.On },
			{ "DEVIL_CASTLE_REWARD", CastleChanges.Reward },
			{ "DEVIL_CASTLE_LEVELUP", CastleChanges.LevelUp },
			{ "DEVIL_CASTLE_VS_SEARCH", CastleChanges.VsSearch },
			{ "DEVIL_CASTLE_MATCHING", CastleChanges.Matching },
			{ "DEVIL_CASTLE_BATTLE_NEXT_MY_PARTY", CastleChanges.NextParty },
			{ "DEVIL_CASTLE_BATTLE_NEXT_VS_PARTY", CastleChanges.NextParty },
			{ "DEVIL_CASTLE_BATTLE_END", CastleChanges.BattleEnd },
			{ "SUPER_BOSS_BATTLE_RESULT", PvPChanges.SuperBossBattleResult },
			{ "PVP_INFO", PvPChanges.PvPInfo },
			{ "PVP_RESULT", PvPChanges.PvPResult },
			{ "SUPER_BOSS_RESET", PvPChanges.SuperBossReset },
			{ "PVP_SEASON_REWARD", PvPChanges.PvPSeasonReward },
		};

		/// <summary>Requests whose response lists the account's heroes, items or floors in full.</summary>
		static bool ListsAll(string name) {
			return name.Contains("LIST") || name.Contains("INFO") || name.Contains("LOGIN") || name.Contains("LOADING") || name.Contains("COLLECTION");
		}

		public static OperationResponse Answer(OperationRequest request) {
			object id;
			object payload;
			request.Parameters.TryGetValue(Contracts.ProtocolKey, out id);
			request.Parameters.TryGetValue(Contracts.PayloadKey, out payload);
			if (!(id is int)) {
				GameServerHost.Log("operation " + request.OperationCode + " without a protocol id");
				return new OperationResponse { OperationCode = request.OperationCode, ReturnCode = -1, DebugMessage = "no protocol id" };
			}

			string name = Contracts.RequestName((int)id);
			int responseId;
			string responseName;
			if (name == null || !Contracts.TryResponse(name, (int)id, out responseId, out responseName)) {
				GameServerHost.Log("no response for protocol " + id + " (" + name + ")");
				return new OperationResponse { OperationCode = request.OperationCode, ReturnCode = -1, DebugMessage = "unknown protocol " + id };
			}

			Type requestType = Contracts.Contract("Req", name) ?? Contracts.Contract("Req", responseName);
			Type responseType = Contracts.Contract("Res", responseName) ?? Contracts.Contract("Res", name);
			object requestMessage = null;
			byte[] answer = new byte[0];
			if (requestType != null)
				requestMessage = Contracts.Deserialize(requestType, payload as byte[]);
			if (responseType != null) {
				object response = Activator.CreateInstance(responseType);
				Account account = GameServerHost.Account;
				lock (account.Lock) {
					Change change;
					if (s_Changes.TryGetValue(name, out change) && requestMessage != null)
						change(requestMessage, response, account);
					Filler.Fill(response, requestMessage, account, ListsAll(name));
				}
				answer = Contracts.Serialize(response);
			}
			GameServerHost.Log("REQ_" + name + " -> RES_" + responseName + " (" + answer.Length + " bytes)");

			OperationResponse operationResponse = new OperationResponse();
			operationResponse.OperationCode = request.OperationCode;
			operationResponse.Parameters[Contracts.PayloadKey] = answer;
			operationResponse.Parameters[Contracts.ProtocolKey] = responseId;
			return operationResponse;
		}

		static string Text(object message, params string[] names) {
			foreach (string name in names) {
				object value;
				if (Filler.TryGetMember(message, name, out value) && value is string && ((string)value).Length > 0)
					return (string)value;
			}
			return null;
		}

		internal static long Number(object message, long fallback, params string[] names) {
			foreach (string name in names) {
				object value;
				if (Filler.TryGetMember(message, name, out value) && value is IConvertible && !(value is string))
					return Convert.ToInt64(value);
			}
			return fallback;
		}

		static void SignIn(object request, object response, Account account) {
			string id = Text(request, "id", "user_id");
			if (id != null)
				account.Set("id", id);
		}

		static void ChangeNick(object request, object response, Account account) {
			string nick = Text(request, "nick", "nickname", "nick_name", "name");
			if (nick == null)
				return;
			account.Set("nick", nick);
			account.Set("nickname", nick);
			account.Set("nick_name", nick);
		}

		/// <summary>One new hero of each element asked for (the next kind of that element; any kind for jewels), at the client's price (cash, or the element's crystals) unless free; the response lists only the new heroes.</summary>
		static void Summon(object request, object response, Account account) {
			object elements;
			Filler.TryGetMember(request, "element", out elements);
			List<Dictionary<string, object>> summoned = new List<Dictionary<string, object>>();
			if (elements is IEnumerable) {
				foreach (object element in (IEnumerable)elements)
					summoned.Add(account.AddHero(KindOf(Convert.ToInt32(element), account.Heroes.Count)));
			}
			int kind = summoned.Count > 0 ? Convert.ToInt32(((IList)elements)[0]) : 0;
			if (IsFree(request))
				SetMember(response, "free_time", DateTime.Now.AddSeconds(kind == 0 ? P3Constant.FREE_SUMMON_REMAIN_TIME_FOR_JEWEL : P3Constant.FREE_SUMMON_REMAIN_TIME_FOR_ELEMENT).Ticks);
			else if (kind == 0)
				SetMember(response, "current_element_count", (int)account.Add("cash", -P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON * summoned.Count));
			else if (account.Get("element") is List<int> crystals && kind < crystals.Count) {
				crystals[kind] = Math.Max(0, crystals[kind] - P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON * summoned.Count);
				SetMember(response, "current_element_count", crystals[kind]);
			}
			SetRows(response, "hero", account, summoned);
			SetMember(response, "element_count", summoned.Count);
		}

		/// <summary>The first kind from the n-th on (counted round the kinds) whose hero table row is of the element; n itself for element 0 or an element no row has.</summary>
		internal static int KindOf(int element, int n) {
			for (int i = 0; element > 0 && i < Account.Kinds.Length; i++)
				if (HeroChanges.TableValue(eTableType.Character, Account.Kinds[(n + i) % Account.Kinds.Length][0], "element_type") == element)
					return n + i;
			return n;
		}

		static void PartyInfo(object request, object response, Account account) {
			int partyNo = (int)Number(request, 0, "party_no");
			SetRows(response, "member", account, account.Party(partyNo));
		}

		/// <summary>The party's slots become the members sent, in their order.</summary>
		static void SetParty(object request, object response, Account account) {
			int partyNo = (int)Number(request, 0, "party_no");
			object info;
			Filler.TryGetMember(request, "info", out info);
			if (!(info is IList) || ((IList)info).Count == 0)
				return;
			List<Dictionary<string, object>> slots = new List<Dictionary<string, object>>();
			foreach (object member in (IList)info) {
				Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				row["sn"] = Number(member, 0, "sn");
				row["ePartyFormation"] = (int)Number(member, 0, "ePartyFormation");
				slots.Add(row);
			}
			account.Parties[partyNo] = slots;
		}

		/// <summary>The response's list member of that name gets one contract object per row.</summary>
		static void SetRows(object response, string name, Account account, List<Dictionary<string, object>> rows) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(response.GetType())) {
				Type element = Filler.ListElement(Filler.MemberType(member));
				if (member.Name != name || element == null)
					continue;
				IList list = Filler.GetValue(response, member) as IList;
				if (list == null)
					continue;
				foreach (Dictionary<string, object> row in rows)
					list.Add(Filler.Build(element, account, row, 1));
			}
		}

		internal static void SetMember(object message, string name, object value) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(message.GetType()))
				if (member.Name == name)
					Filler.TrySet(message, member, value);
		}

		static bool IsFree(object request) {
			object free;
			return Filler.TryGetMember(request, "is_free", out free) && free is bool && (bool)free;
		}

		/// <summary>The floor fought counts as cleared; the highest one's clear opens the next.</summary>
		internal static void ClearFloor(int floorCode, Account account) {
			Dictionary<string, object> top = account.Floors[account.Floors.Count - 1];
			Dictionary<string, object> fought = account.Floors.Find(floor => Convert.ToInt32(floor["floor_code"]) == floorCode);
			fought["is_clear"] = true;
			fought["is_all_clear_monster"] = true;
			if (fought != top)
				return;
			int floor = (int)account.Add("max_floor", 1);
			account.Set("clear_floor", floor - 1);
			account.Set("next_floor", floor);
			account.Set("lastest_floor", floor);
			account.AddFloor(floor, false);
		}

		static void JoinChannel(object request, object response, Account account) {
			string channel = Text(request, "channel", "channel_name", "new_channel") ?? "P3Chat0";
			account.Set("prev_channel", account.Get("channel") ?? channel);
			account.Set("channel", channel);
			account.Set("new_channel", channel);
		}

		/// <summary>
		/// The table of the asked type is the file named by its number or name (DataTable/8.json,
		/// Character.json) under the engine's Resources folder; without one the data is empty.
		/// </summary>
		static void BaseTable(object request, object response, Account account) {
			object type;
			Filler.TryGetMember(request, "type", out type);
			string tableName = Enum.GetName(typeof(eTableType), Convert.ToInt32(type ?? 0)) ?? Convert.ToString(type);
			byte[] data = new byte[0];
			string root = UnityEngine.Engine.ResourcesPath;
			if (System.IO.Directory.Exists(root)) {
				foreach (string file in System.IO.Directory.GetFiles(root, "*", System.IO.SearchOption.AllDirectories)) {
					string fileName = System.IO.Path.GetFileNameWithoutExtension(file);
					if (fileName == Convert.ToInt32(type ?? 0).ToString() || string.Equals(fileName, tableName, StringComparison.OrdinalIgnoreCase)) {
						data = System.IO.File.ReadAllBytes(file);
						break;
					}
				}
			}
			if (data.Length == 0)
				GameServerHost.Log("no table file named " + tableName);
			SetMember(response, "data", data);
			SetMember(response, "data", System.Text.Encoding.UTF8.GetString(data));
		}

		/// <summary>Puts the given rows (instead of all of the account's) into the response's lists of that kind.</summary>
		static void FillRows(object response, Account account, List<Dictionary<string, object>> kind, List<Dictionary<string, object>> rows) {
			foreach (System.Reflection.MemberInfo member in Filler.Members(response.GetType())) {
				Type element = Filler.ListElement(Filler.MemberType(member));
				if (element == null || Filler.RowsFor(account, element) != kind)
					continue;
				IList list = Filler.GetValue(response, member) as IList;
				if (list == null) {
					list = (IList)Activator.CreateInstance(Filler.MemberType(member));
					Filler.SetValue(response, member, list);
				}
				foreach (Dictionary<string, object> row in rows)
					list.Add(Filler.Build(element, account, row, 1));
			}
		}
	}
}
