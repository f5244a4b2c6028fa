/*
 * Drives the castle panel of the main scene for a returning player and checks what it shows and
 * what the server keeps. Each test opens the castle through Run, which builds on FromStart, so it
 * starts from a fresh save folder with party 1 chosen. It then presses the panel's handlers by
 * object path and reads labels, the scene mode or the server account. Call and Run share the two
 * panel paths below. Each handler call is followed by one second of game frames, so a loopback
 * answer lands before the next assertion reads anything.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class CastleTests
	{
		/// <summary>
		/// Object paths of the castle panel and the attack panel; Label and Call find objects by
		/// these paths, and child names are appended after a slash.
		/// </summary>
		const string Castle = "MainSceneMgr/aGoPanels[26]";
		const string Attack = "MainSceneMgr/aGoPanels[27]";

		/// <summary>
		/// Presses a handler with no arguments, then lets a second of game time pass.
		/// </summary>
		static void Call(string path, string method)
		{
			Commands.Call(path, method, new string[0]);
			// The condition is never true, so Pump simply runs the whole second; the request the
			// handler sent is answered within it.
			Pump(() => false, 1);
		}

		/// <summary>From the start (Frames.FromStart), the castle opened.</summary>
		static void Run(string folder, Action job, Action<Account> before = null)
		{
			// The castle menu is pressed only after the main scene is in. The first guard line's
			// total-HP label appearing is the sign that the panel has built its parties, and only
			// then does the job run.
			FromStart(folder, () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { eMainMode.Castle.ToString() });
				Assert.True(Pump(() => Label(Castle + "/CastlePartyObj001/labelTotalHp") != null, 10));
				job();
			}, before);
		}

		[Fact]
		public void CastleShowsItsInfoAndSetsItsFirstGuardLineFromTheChosenParty()
		{
			Run("castle-info", () =>
			{
				Assert.Equal("Lv 1", Label(Castle + "/labelCastleLv"));
				Assert.Equal("브론즈 리그", Label(Castle + "/labelLeagueName"));
				// The guard line holds party 1's four heroes, and the server keeps it.
				Assert.Equal("690", Label(Castle + "/CastlePartyObj001/labelTotalHp"));
				// The castle party reaches the server account only after the panel's request is
				// answered, so the key is awaited before it is cast to the party list.
				Assert.True(Pump(() => GameServerHost.Account.Get("castle_party") != null, 5));
				List<dralelor.DevilCastleParty> parties = (List<dralelor.DevilCastleParty>)GameServerHost.Account.Get("castle_party");
				// Slot 1 of the first stored guard line must carry the same hero serial as slot 1
				// of party 1.
				Assert.Equal(P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMemberSNs[1], parties[0].party[1].sn);
			});
		}

		[Fact]
		public void AnAttackNeedsASearchedOpponentAndIsFoughtToItsResult()
		{
			Run("castle-attack", () =>
			{
				Call(Castle, "OnClickAttackReady");
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.CastleAttack, 5));
				// Matching is pressed before any search to check that the game refuses it with a
				// message.
				Call(Attack, "OnClicked_Matching");
				Assert.Equal("상대를 검색한 다음 공격 할 수 있습니다.", Label("SystemMsgMgr/prefSystemSimpleMessage(Clone)/labelMessage_Full"));
				Call(Attack, "OnClicked_Search");
				Assert.True(Pump(() => Label(Attack + "/labelEnemyNick") == "Dorin", 5));
				Assert.Equal("200", Label(Attack + "/aScriptCastlePartyForEnemy[1]/labelTotalHp"));
				// Gold is read after the search and before the fight, so the +500 on the result
				// panel is not yet in it.
				Assert.Equal("9,900", Label("UIMainTopInfoMgr/labelGold"));
				Call(Attack, "OnClicked_Matching");
				Assert.True(Pump(() => Application.loadedLevelName == "CastleScene", 10));
				// The fight plays out in CastleScene, and up to 60 game seconds are allowed for
				// the result's win/loss label to be filled.
				Assert.True(Pump(() => !string.IsNullOrEmpty(Label("PanelCastleResultMgr/labelPVPResultTotalWinLose")), 60));
				Assert.Equal("[c][00ff00]1승 [ff0000]0패 [00ffff][-][/c]", Label("PanelCastleResultMgr/labelPVPResultTotalWinLose"));
				Assert.Equal("[c][ffff00]+500[-][/c]", Label("PanelCastleResultMgr/labelPVPResultGold"));
				Call("PanelCastleResultMgr", "OnClicked_GoMain");
				// Back on the main scene, the league score label reads 10 once the result has been
				// applied.
				Assert.True(Pump(() => Label(Castle + "/labelLeagueScore") == "10", 30));
			});
		}

		[Fact]
		public void AnOpponentOfThreeHeroesCountsOnlyTheirRows()
		{
			Run("castle-three", () =>
			{
				Call(Castle, "OnClickAttackReady");
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.CastleAttack, 5));
				Call(Attack, "OnClicked_Search");
				Assert.True(Pump(() => Label(Attack + "/labelEnemyNick") == "Dorin", 5));
				// The opponent's guard line holds three heroes, all in the rear: the empty fourth slot adds no rear bonus to their attack.
				Assert.Equal("150", Label(Attack + "/aScriptCastlePartyForEnemy[1]/labelTotalHp"));
				Assert.Equal("15", Label(Attack + "/aScriptCastlePartyForEnemy[1]/labelTotalAtt"));
			}, account => account.Party(1)[4]["sn"] = 0L);
		}

		[Fact]
		public void TheHarvestBringsGoldAndCrystalsThatPayTheLevelUp()
		{
			Run("castle-harvest", () =>
			{
				Call(Castle, "OnClickPlay");
				// Six idle game seconds pass after play starts, before the harvest is pressed.
				Pump(() => false, 6);
				Call(Castle, "OnClickHarvest");
				Assert.Equal("1000", Label("SystemMsgMgr/prefSystemMsgRecvHarvestResult(Clone)/scriptRewardMgr/goGrid/RewardListObj000/labelGold"));
				Assert.Equal("5", Label("SystemMsgMgr/prefSystemMsgRecvHarvestResult(Clone)/scriptRewardMgr/goGrid/RewardListObj002/labelElement"));
				// The harvest reward message is closed before the level-up button is pressed, and
				// the confirm call goes to the level-up message that button opens.
				Call(Castle, "CloseMessageToCastleReward");
				Call(Castle, "OnClickLevelUp");
				Call("SystemMsgMgr/prefSystemMsgRecvCastLvUp(Clone)", "ClickDevilCastleLevelUP");
				Assert.True(Pump(() => Label(Castle + "/labelCastleLv") == "Lv 2", 5));
				Assert.Equal("1,000", Label("UIMainTopInfoMgr/labelGold"));
			});
		}
	}
}
