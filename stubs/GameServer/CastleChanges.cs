// Stand-in of the game's server: the devil castle's requests (its info and guard-line parties, production and harvest, level up, the search for an opponent, the castle battle and its end), each the plainest one; no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class CastleChanges {
		/// <summary>What a harvest brings: gold, and crystals of each element.</summary>
		public const int HarvestGold = 1000;
		public const int HarvestElement = 5;
		/// <summary>What a search costs; what a won attack brings.</summary>
		public const int SearchGold = 100;
		public const int WinGold = 500;
		public const int WinScore = 10;

		/// <summary>The castle's level, score and league; production not started yet (nothing to harvest).</summary>
		public static void Info(object request, object response, Account account) {
			ResDevilCastleInfo res = (ResDevilCastleInfo)response;
			res.level = Level(account);
			res.score = Convert.ToInt32(account.Get("castle_score") ?? 0);
			res.league = ePvPLeague.BRONZE;
			res.league_grade = 5;
			res.start_time = Convert.ToInt64(account.Get("castle_start_time") ?? 0L);
			res.end_time = Convert.ToInt64(account.Get("castle_end_time") ?? 0L);
			res.is_receive = Convert.ToBoolean(account.Get("castle_is_receive") ?? true);
		}

		/// <summary>The guard-line parties as the client last set them (none at first).</summary>
		public static void PartyInfo(object request, object response, Account account) {
			List<DevilCastleParty> parties = account.Get("castle_party") as List<DevilCastleParty>;
			if (parties != null)
				((ResDevilCastlePartyInfo)response).party.AddRange(parties);
		}

		public static void SetParty(object request, object response, Account account) {
			account.Set("castle_party", ((ReqDevilCastleSetParty)request).list);
		}

		/// <summary>Production starts; the stand-in's castle has produced at once.</summary>
		public static void On(object request, object response, Account account) {
			ResDevilCastleOn res = (ResDevilCastleOn)response;
			res.start_time = res.end_time = DateTime.Now.Ticks;
			account.Set("castle_start_time", res.start_time);
			account.Set("castle_end_time", res.end_time);
			account.Set("castle_is_receive", false);
		}

		/// <summary>The harvest: gold and crystals, once per production.</summary>
		public static void Reward(object request, object response, Account account) {
			ResDevilCastleReward res = (ResDevilCastleReward)response;
			if (Convert.ToBoolean(account.Get("castle_is_receive") ?? true)) {
				res.result = ResDevilCastleReward.ResultCode.IsCompleted;
				return;
			}
			account.Set("castle_is_receive", true);
			res.gain_gold = HarvestGold;
			account.Add("gold", HarvestGold);
			List<int> crystals = (List<int>)account.Get("element");
			for (int element = 0; element < crystals.Count; element++) {
				int gain = element == 0 ? 0 : HarvestElement;
				crystals[element] += gain;
				res.gainElement.Add(gain);
			}
			// What the account holds besides: materials 0..10, enchant stones by grade 0..6.
			for (int material = 0; material <= 10; material++)
				res.currentMaterial.Add(Convert.ToInt32(account.Get("material_" + material) ?? 0));
			for (int grade = 0; grade <= 6; grade++)
				res.current_enchant_stone.Add(Convert.ToInt32(account.Get("enchant_stone_" + grade) ?? 0));
		}

		/// <summary>One level up for the next level's gold and crystals (DevilCastleLevel table).</summary>
		public static void LevelUp(object request, object response, Account account) {
			ResDevilCastleLevelUp res = (ResDevilCastleLevelUp)response;
			Newtonsoft.Json.Linq.JToken next = LevelRow(Level(account) + 1);
			if (next == null) {
				res.result = ResDevilCastleLevelUp.ResultCode.MaxLevelUp;
				return;
			}
			if (Convert.ToInt64(account.Get("gold")) < (int)next["need_gold"]) {
				res.result = ResDevilCastleLevelUp.ResultCode.NotEnoughGold;
				return;
			}
			account.Add("gold", -(int)next["need_gold"]);
			List<int> crystals = (List<int>)account.Get("element");
			for (int element = 1; element < crystals.Count; element++)
				crystals[element] = Math.Max(0, crystals[element] - (int)next["need_element"]);
			account.Set("castle_level", (int)next["level"]);
			res.level = (int)next["level"];
		}

		/// <summary>An opponent's castle: the player's own first guard line, weaker; the search costs gold.</summary>
		public static void VsSearch(object request, object response, Account account) {
			ResDevilCastleVSSearch res = (ResDevilCastleVSSearch)response;
			account.Add("gold", -SearchGold);
			res.vs_nick = "Dorin";
			res.vs_league = (int)ePvPLeague.BRONZE;
			res.vs_league_grade = 5;
			res.vs_level = 1;
			res.vs_start_time = res.vs_end_time = DateTime.Now.Ticks;
			res.vs_heros.AddRange(Cards(account, 2, 0));
		}

		/// <summary>The attack on the opponent found: both sides' first guard lines and the battle's rolls.</summary>
		public static void Matching(object request, object response, Account account) {
			ResDevilCastleMatching res = (ResDevilCastleMatching)response;
			res.vs_nick = "Dorin";
			res.vs_league = (int)ePvPLeague.BRONZE;
			res.vs_league_grade = 5;
			res.vs_level = 1;
			res.my_heros.AddRange(Cards(account, 1, 0));
			res.vs_heros.AddRange(Cards(account, 2, 0));
			account.Set("castle_my_line", 0);
			account.Set("castle_vs_line", 0);
			Random random = new Random(1);
			for (int i = 0; i < 100; i++)
				res.critical_table.Add(random.Next(1, 101));
		}

		/// <summary>
		/// Two guard lines on each side (account values castle_my_line, castle_vs_line: the lines beaten): a side whose
		/// first line is beaten fights on with its second, one whose second is beaten has no next party.
		/// </summary>
		public static void NextParty(object request, object response, Account account) {
			bool vs = request is ReqDevilCastleBattleNextVsParty;
			int line = (int)account.Add(vs ? "castle_vs_line" : "castle_my_line", 1);
			if (line > 1)
				Responder.SetMember(response, "is_end", true);
			else if (vs)
				((ResDevilCastleBattleNextVsParty)response).vs_heros.AddRange(Cards(account, 2, line));
			else
				((ResDevilCastleBattleNextMyParty)response).my_heros.AddRange(Cards(account, 1, line));
		}

		/// <summary>The attack's end: a win brings score and gold.</summary>
		public static void BattleEnd(object request, object response, Account account) {
			ResDevilCastleBattleEnd res = (ResDevilCastleBattleEnd)response;
			res.is_win = ((ReqDevilCastleBattleEnd)request).is_win;
			if (res.is_win) {
				res.gain_score = WinScore;
				res.gain_gold = WinGold;
				account.Add("gold", WinGold);
				account.Add("castle_win", 1);
			}
			else
				account.Add("castle_lose", 1);
			res.current_score = (int)account.Add("castle_score", res.gain_score);
			res.win = Convert.ToInt32(account.Get("castle_win") ?? 0);
			res.lose = Convert.ToInt32(account.Get("castle_lose") ?? 0);
		}

		static int Level(Account account) {
			return Convert.ToInt32(account.Get("castle_level") ?? 1);
		}

		static Newtonsoft.Json.Linq.JToken LevelRow(int level) {
			string file = System.IO.Path.Combine(UnityEngine.Engine.ResourcesPath, "DataTable", (int)eTableType.DevilCastleLevel + ".json");
			foreach (Newtonsoft.Json.Linq.JToken row in Newtonsoft.Json.Linq.JArray.Parse(System.IO.File.ReadAllText(file)))
				if ((int)row["level"] == level)
					return row;
			return null;
		}

		/// <summary>The heroes of the guard line (0: the first) the client set (or party line + 1), in their rows (back unless front), their stats divided by weakness.</summary>
		static List<PvPMatchingSimple> Cards(Account account, int weakness, int line) {
			List<PvPMatchingSimple> cards = new List<PvPMatchingSimple>();
			List<long> sns = new List<long>();
			List<ePartyFormation> rows = new List<ePartyFormation>();
			List<DevilCastleParty> parties = account.Get("castle_party") as List<DevilCastleParty>;
			if (parties != null && parties.Count > line) {
				foreach (HeroSimpleParty member in parties[line].party) {
					sns.Add(member.sn);
					rows.Add(member.ePartyFormation);
				}
			}
			else {
				foreach (Dictionary<string, object> slot in account.Party(line + 1)) {
					sns.Add(Convert.ToInt64(slot["sn"]));
					rows.Add((ePartyFormation)Convert.ToInt32(slot["ePartyFormation"]));
				}
			}
			for (int i = 0; i < sns.Count; i++) {
				long sn = sns[i];
				Dictionary<string, object> hero = account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == sn);
				if (hero == null)
					continue;
				Dictionary<string, object> stat = (Dictionary<string, object>)hero["stat"];
				PvPMatchingSimple card = new PvPMatchingSimple();
				card.sn = sn;
				card.job_index = Convert.ToInt32(hero["job_index"]);
				card.job_level = Convert.ToInt32(hero["job_level"]);
				card.hp = Convert.ToInt32(stat["max_hp"]) / weakness;
				card.att = Convert.ToInt32(stat["attack"]) / weakness;
				card.def = Convert.ToInt32(stat["defence"]) / weakness;
				card.attack_speed = Convert.ToInt32(stat["attack_speed"]);
				card.critical = Convert.ToInt32(stat["critical"]);
				card.evade = Convert.ToInt32(stat["evade"]);
				card.formation = rows[i] == ePartyFormation.FRONT ? ePartyFormation.FRONT : ePartyFormation.BACK;
				card.skill1 = new Skill { index = Convert.ToInt32(((Dictionary<string, object>)hero["skill1"])["index"]) };
				card.skill2 = new Skill { index = Convert.ToInt32(((Dictionary<string, object>)hero["skill2"])["index"]) };
				cards.Add(card);
			}
			return cards;
		}
	}
}
