/*
 * Drives the main scene's PvP, wanted-monster and letter box panels through their server round
 * trips, each test starting from a fresh game run. Run edits the server account in FromStart's
 * setup, then opens the requested panel before the test body runs. Any test whose match start
 * should succeed first calls PutHeroIntoPvPParty, which goes through hero select and comes back to
 * PvP. Most label checks sit inside Pump so that they wait for the server's answers and for scene
 * loads.
 */
using System;
using GameServer;
using UnityEngine;
using dralelor;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class PvPTests
	{
		/// <summary>From the start (Frames.FromStart, the account changed first and the game's data forgotten), the panel of the mode opened.</summary>
		static void Run(string folder, eMainMode mode, Action<Account> before, Action job)
		{
			FromStart(folder, () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { mode.ToString() });
				// The condition is always false, so Pump spends its whole budget of 3 and its
				// result is ignored; the time lets the opened panel fill.
				Pump(() => false, 3);
				job();
			}, account =>
			{
				P3GlobalDatas.Clear();
				before(account);
			});
		}

		/// <summary>The PvP panel's first party slot gets the first hero of the list.</summary>
		static void PutHeroIntoPvPParty()
		{
			// Element 1 of the party list's hero managers is clicked, which switches the main
			// scene to hero select.
			Commands.Click("MainSceneMgr/aGoPanels[24]/scriptUIMainPartyListObjMgr/aScriptUIMainRoomHeroMgrs[1]");
			// Both the mode and PanelBorderMgr.IsInputAble must hold within a budget of 10, and
			// the item click below comes only after that.
			Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroSelect && PanelBorderMgr.Instance.IsInputAble(), 10));
			// A non-empty name on item 0 shows that the hero list has been filled.
			Assert.True(Pump(() => !string.IsNullOrEmpty(Label("MainSceneMgr/aGoPanels[6]/scriptScrollView/item index:0/labelName")), 10));
			Pump(() => false, 1);
			// Choosing item 0 puts that hero into the slot and returns to PvP mode, which the next
			// wait checks with a budget of 20.
			Commands.Call("MainSceneMgr/aGoPanels[6]/scriptScrollView/item index:0", "OnClicked_Button", new string[0]);
			Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.PVP && PanelBorderMgr.Instance.IsInputAble(), 20));
			Pump(() => false, 1);
		}

		/// <summary>
		/// Plays a whole wanted-monster fight: a key starts it, the win's result screen is read,
		/// and back in the main scene the cleared row is reset with jewels.
		/// </summary>
		[Fact]
		public void WantedMonsterBattleIsWonItsResultShowsTheBoxesAndTheClearedBossIsResetForJewels()
		{
			Run("superboss", eMainMode.SuperBoss, account => { }, () =>
			{
				Commands.Call("MainSceneMgr/aGoPanels[28]/scriptGrid/SuperBossListObj000_1", "OnClicked_GoKey", new string[0]);
				// The key button first opens a confirmation window; the scene changes after its OK
				// is clicked.
				Assert.True(Pump(() => Label("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/labelMessage") == "추적기를 1개 사용해서 토끼단을 토벌합니다.", 5));
				Commands.Click("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/goButtonOk");
				Assert.True(Pump(() => Application.loadedLevelName == "SuperBossScene", 10));
				// The intro ends, the heroes beat the boss; the result is the server's answer to the battle's end.
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossResultTitle") == "토끼단을 물리쳤습니다!", 40));
				// The total damage equals the boss's full HP from PvPChanges.
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelTotalDamageWin") == PvPChanges.BossHp.ToString(), 10));
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelGold") == "200G", 10));
				Assert.Equal("10/200", Label("SuperBossBase/ui_super_boss_result/labelCP"));
				Commands.Call("SuperBossBase/ui_super_boss_result", "OnClicked_Exit", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[28]/labelCP") == "10/200", 15));
				Assert.Equal("2/3", Label("MainSceneMgr/aGoPanels[28]/labelWantedMonKeyCount"));
				// The beaten boss's row: cleared, to be reset for jewels (SuperBossReset), then open to a key again.
				string row = "MainSceneMgr/aGoPanels[28]/scriptGrid/SuperBossListObj000_1";
				// The B sprite marks the row as cleared; after the reset below it goes back to
				// BG_Wanted01.
				Assert.Equal("BG_Wanted01B", Commands.Find(row + "/spriteBG").GetComponent<UISprite>().spriteName);
				Commands.Click(row);
				// Clicking a cleared row shows this message instead of the key confirmation.
				Assert.Equal("이미 퇴치한 토끼단입니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Call("SystemMsgMgr", "CloseMessage", new string[0]);
				Pump(() => false, 1);
				Commands.Call(row, "OnClicked_ResetWanted", new string[0]);
				Assert.True(Pump(() => Label("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/labelMessage") == "보석30개를 사용해서 토끼단을 탐색합니다.", 5));
				Commands.Click("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/goButtonOk");
				// The reset is complete once the row's background is back to the uncleared sprite.
				Assert.True(Pump(() => Commands.Find(row + "/spriteBG").GetComponent<UISprite>().spriteName == "BG_Wanted01", 10));
				Assert.Equal("470", Label("UIMainTopInfoMgr/labelJewel"));
				Assert.True(Commands.Find(row + "/buttonGO_Key").activeInHierarchy);
			});
		}

		/// <summary>
		/// The first start is refused for an empty party; then a hero is added, and the match is
		/// played to its result and back to the PvP panel's record and log.
		/// </summary>
		[Fact]
		public void PvPAsksForAPartyThenAMatchIsWonItsResultShowsTheNewRatingAndThePvPPanelTheRecordAndItsLog()
		{
			Run("pvpwin", eMainMode.PVP, account => { }, () =>
			{
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				// This is asserted without Pump, because the refusal window is up as soon as the
				// start is called.
				Assert.Equal("PVP용 파티에 영웅이 하나도 없습니다. 진행할 수 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Call("SystemMsgMgr", "CloseMessage", new string[0]);
				Pump(() => false, 1);
				PutHeroIntoPvPParty();
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "PvPScene", 10));
				// A rating of 20 with a gain of +20 means the rating started at 0.
				Assert.True(Pump(() => Label("NewBattleManager/panelPVPResultMgr/labelPVPResultScore") == "20([c][00ff00]+20[-][/c])", 40));
				Assert.Equal("[c][00ff00]1승 [ff0000]0패 [00ffff][-][/c]", Label("NewBattleManager/panelPVPResultMgr/labelPVPResultTotalWinLose"));
				Assert.Equal("10([c][00ff00]+10[-][/c])", Label("NewBattleManager/panelPVPResultMgr/labelPVPResultPP"));
				Pump(() => false, 2);
				Commands.Call("NewBattleManager/panelPVPResultMgr", "OnClicked_GoMain", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
				// The league label ends with the new rating of 20, matching the result screen.
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[24]/labelPVPLeagueName") == "브론즈 리그 20", 15));
				Assert.Equal("[1 승 0 패  승률 100.0%]", Label("MainSceneMgr/aGoPanels[24]/labelPVPLeagueInfo"));
				Assert.Equal("승(+20)", Label("MainSceneMgr/aGoPanels[24]/grid/PVPLogListObj001/labelResult"));
				Assert.Equal("Dorin", Label("MainSceneMgr/aGoPanels[24]/grid/PVPLogListObj001/labelOpponentName"));
			});
		}

		[Fact]
		public void TheBattlePointsAfterThePvPStartAreTheServersCurrentOnes()
		{
			Run("pvpbp", eMainMode.PVP, account => { }, () =>
			{
				PutHeroIntoPvPParty();
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				// The start's answer (RES_PVP_START) starts the fight; the match spent one of the five BP.
				Assert.True(Pump(() => Application.loadedLevelName == "PvPScene" && NewBattleManager.Instance != null && NewBattleManager.Instance.IsBattle, 20));
				// The value is read only after IsBattle holds, so the start's answer has been
				// handled.
				Assert.Equal(4, (int)P3GameMgr.Instance.iBP);
			});
		}

		[Fact]
		public void AWinThatReachesTheNextLeaguesRatingShowsThePromotion()
		{
			// The rating is set to 990 before the game starts; one win of +20, as in the other
			// match test, gives 990 + 20 = 1010, the score on the promotion window.
			Run("pvpup", eMainMode.PVP, account => account.Set("rs", 990), () =>
			{
				Assert.Equal("브론즈 리그 990", Label("MainSceneMgr/aGoPanels[24]/labelPVPLeagueName"));
				PutHeroIntoPvPParty();
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				Assert.True(Pump(() => Label("SystemMsgMgr/prefSystemMessagePVPPromotion(Clone)/labelMessage") == "승급을 축하합니다!", 50));
				Assert.Equal("실버 Ⅰ", Label("SystemMsgMgr/prefSystemMessagePVPPromotion(Clone)/labelPVPLeagueName"));
				Assert.Equal("1010", Label("SystemMsgMgr/prefSystemMessagePVPPromotion(Clone)/labelPVPRatingScore"));
			});
		}

		[Fact]
		public void PvPWithoutBattlePointsIsRefusedWithItsMessage()
		{
			// With bp set to 0 on the server account, the start is refused at once with the
			// shortage message.
			Run("pvpnobp", eMainMode.PVP, account => account.Set("bp", 0), () =>
			{
				PutHeroIntoPvPParty();
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				Assert.Equal("BP가 부족합니다. 진행할 수 없습니다.\n\n구입하러 가시겠습니까?", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// Two rounds pass to show that no match follows the refusal: the scene stays the
				// main one and the server's bp is still 0.
				Pump(() => false, 2);
				Assert.Equal("MainScene_New", Application.loadedLevelName);
				Assert.Equal(0, Convert.ToInt32(GameServerHost.Account.Get("bp")));
			});
		}

		[Fact]
		public void EnteringPvPAfterASeasonClaimsItsRewardIntoTheLetterBoxOnce()
		{
			Run("pvpseason", eMainMode.PVP, account => { }, () =>
			{
				// The previous season's RS (the account's preRS) asks for its reward before the panel fills.
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[24]/labelPVPLeagueName") == "브론즈 리그 0", 10));
				// preRS reads 0 after the panel fills, which is what makes the reward a single
				// claim.
				Assert.Equal(0L, Convert.ToInt64(GameServerHost.Account.Get("preRS")));
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "LetterBox" });
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[15]/scriptScrollView/item index:0/labelMessage") == "PvP season reward", 10));
				Assert.Equal("100", Label("MainSceneMgr/aGoPanels[15]/scriptScrollView/item index:0/scriptUIBattleRewardListObjMgr/labelJewel"));
			});
		}

		[Fact]
		public void ALogRowsOpponentViewShowsTheOpponentAndTheirParty()
		{
			// A single winning log entry against Dorin, dated now, is stored in the account's
			// pvp_log, so it is the panel's first log row.
			PvPVSLogSimple log = new PvPVSLogSimple { is_win = true, gain_rs = 20, vs_nick = "Dorin", vs_user_sn = 504, vs_datetime = DateTime.Now.Ticks };
			Run("pvpview", eMainMode.PVP, account => account.Set("pvp_log", new System.Collections.Generic.List<PvPVSLogSimple> { log }), () =>
			{
				// The row's view button passes the row's log entry: the opponent is found, visited and their first party read.
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPVSView", new[] { "MainSceneMgr/aGoPanels[24]/grid/PVPLogListObj001.pvpLog" });
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[24]/panelPVPVSViewMgr/labelTitle") == "Dorin", 10));
				Assert.Equal("브론즈 리그", Label("MainSceneMgr/aGoPanels[24]/panelPVPVSViewMgr/labelPVPLeagueName"));
				Assert.Equal("690", Label("MainSceneMgr/aGoPanels[24]/panelPVPVSViewMgr/labelPartyHP"));
				Assert.Equal("에르시아", Label("MainSceneMgr/aGoPanels[24]/panelPVPVSViewMgr/aUIMainHeroListObjMgr[1]/labelName"));
			});
		}
	}
}
