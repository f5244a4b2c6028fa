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
			{ "SHOP_BUY", ShopBuy },
			{ "SHOP_SELL", ShopSell },
			{ "DUNGEON_FLOOR_RESULT", ClearFloor },
			{ "DUNGEON_FLOOR_UP", ClearFloor },
			{ "CHAT_CHANNEL_JOIN", JoinChannel },
			{ "CHAT_CHANNEL_CHANGE", JoinChannel },
		};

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
			if (name == null || !Contracts.TryResponseId(name, out responseId)) {
				GameServerHost.Log("no response for protocol " + id + " (" + name + ")");
				return null;
			}

			Type requestType = Contracts.Contract("Req", name);
			Type responseType = Contracts.Contract("Res", name);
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
					Filler.Fill(response, requestMessage, account);
				}
				answer = Contracts.Serialize(response);
			}
			GameServerHost.Log("REQ_" + name + " -> RES_" + name + " (" + answer.Length + " bytes)");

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

		static long Number(object message, long fallback, params string[] names) {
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

		/// <summary>One new hero of each element asked for; the response lists only the new heroes.</summary>
		static void Summon(object request, object response, Account account) {
			object elements;
			Filler.TryGetMember(request, "element", out elements);
			List<Dictionary<string, object>> summoned = new List<Dictionary<string, object>>();
			if (elements is IEnumerable) {
				foreach (object element in (IEnumerable)elements) {
					int jobIndex = account.Heroes.Count % 10 + 1;
					summoned.Add(account.AddHero(jobIndex, Convert.ToInt32(element)));
				}
			}
			if (summoned.Count > 0 && !IsFree(request))
				account.Add("cash", -summoned.Count);
			account.Set("element_count", summoned.Count);
			FillRows(response, account, account.Heroes, summoned);
		}

		static bool IsFree(object request) {
			object free;
			return Filler.TryGetMember(request, "is_free", out free) && free is bool && (bool)free;
		}

		static void ShopBuy(object request, object response, Account account) {
			int code = (int)Number(request, 1, "item_code", "code", "shop_code", "product_code");
			int count = (int)Math.Max(1, Number(request, 1, "count", "item_count"));
			account.AddItem(code, count);
			account.Add("gold", -100 * count);
			account.Set("current_gold", account.Get("gold"));
			account.Set("current_cash", account.Get("cash"));
		}

		static void ShopSell(object request, object response, Account account) {
			long sn = Number(request, 0, "item_sn", "sn");
			account.Items.RemoveAll(row => Convert.ToInt64(row["sn"]) == sn);
			account.Add("gold", 50);
			account.Set("current_gold", account.Get("gold"));
		}

		static void ClearFloor(object request, object response, Account account) {
			long floor = account.Add("max_floor", 1);
			account.Set("floor", (int)floor);
			Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			row["floor"] = (int)floor;
			row["floor_no"] = (int)floor;
			row["is_clear"] = false;
			row["star"] = 0;
			account.Floors.Add(row);
		}

		static void JoinChannel(object request, object response, Account account) {
			string channel = Text(request, "channel", "channel_name", "new_channel") ?? "P3Chat0";
			account.Set("prev_channel", account.Get("channel") ?? channel);
			account.Set("channel", channel);
			account.Set("new_channel", channel);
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
