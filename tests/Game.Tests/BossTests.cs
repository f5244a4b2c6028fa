/*
 * Drives the boss-style modes from the start: each test opens its mode's panel through the main
 * scene's menu handler, starts the fight from the battle-ready panel, then pumps the engine until
 * a label, scene name or server account value reaches the expected state. Run wraps
 * Frames.FromStart with the menu step, and BattleGo does the shared launch used by every test
 * except the league one. Handlers are called and labels read by object path and method name, so a
 * changed panel index or child name breaks these strings, not the build.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class BossTests
	{
		/// <summary>From the start (Frames.FromStart), the panel of the mode opened.</summary>
		static void Run(string folder, eMainMode mode, Action job)
		{
			// The folder name is passed through to FromStart, one distinct name per test.
			FromStart(folder, () =>
			{
				// The mode goes over as its enum name, the string form the command call takes.
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { mode.ToString() });
				// The condition never holds, so this pumps for its whole limit of 3 and lets the
				// opened panel settle.
				Pump(() => false, 3);
				job();
			});
		}

		static void BattleGo(string scene)
		{
			// The result is not asserted: if input never opens in time, the click is still sent
			// and the scene check below is what fails.
			Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
			// The battle-ready panel's index in aGoPanels is its eMainMode value, so the path
			// follows the enum.
			Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == scene, 10));
		}

		/// <summary>
		/// Prefix of the wave reward screen, which the tests below extend with a reward box and its
		/// cloned list row.
		/// </summary>
		const string WaveReward = "NewBattleManager/rewardItemMgrForWave/go_UIReward/";

		[Fact]
		public void WaveDungeonIsFoughtWaveByWaveToItsResultWhoseRewardsLeadBackToTheMainScene()
		{
			Run("wave", eMainMode.Wave, () =>
			{
				Assert.Equal("심연의 던전에 도전하기\n남은횟수 : 2", Label("MainSceneMgr/aGoPanels[30]/labelMessage1"));
				// The rewards of each wave: its wave row's drop groups (ItemDrop).
				Commands.Call("MainSceneMgr/aGoPanels[30]", "OnClicked_ViewReward", new string[0]);
				// The wave reward list's rows are named by their item index, 0 for the first wave
				// and 1 for the second.
				string list = "MainSceneMgr/aGoPanels[25]/scriptScrollViewForWave/item index:";
				Assert.True(Pump(() => Label(list + "1/aScriptUIBattleRewardListObjMgr[1]/labelGold") == "200", 5));
				Assert.Equal("100", Label(list + "0/aScriptUIBattleRewardListObjMgr[1]/labelGold"));
				Assert.Equal("5", Label(list + "0/aScriptUIBattleRewardListObjMgr[2]/labelJewel"));
				// Viewing the rewards leaves the wave panel, so its menu button is pressed again
				// before its OK.
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Wave" });
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[30]", "OnClicked_Ok", new string[0]);
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[4]/labelTitle") == "심연 1", 5));
				BattleGo("WaveScene");
				// Waiting for the second wave's label lets the first wave be fought and won inside
				// the same wait.
				Assert.True(Pump(() => Label("NewBattleManager/panel_battle_top_mgr/labelTowerInfo") == "Wave 2", 40));
				// Both waves won: the result's jewels (5 a wave) and the last wave's gold in the reward list, the gold on the account.
				Assert.True(Pump(() => Label(WaveReward + "BattleRewardBox_002/prefBattleRewardListObj(Clone)/labelJewel") == "10", 40));
				Assert.Equal("200", Label(WaveReward + "BattleRewardBox_001/prefBattleRewardListObj(Clone)/labelGold"));
				// This 10200 and the give-up test's 10100 both come from the same starting gold of
				// 10000, plus the 200 or the 100 of the wave credited.
				Assert.Equal(10200, (int)P3GameMgr.Instance.iGold);
				Commands.Call("NewBattleManager/rewardItemMgrForWave", "OnClicked_GetReward", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
			});
		}

		[Fact]
		public void GivingUpInTheSecondWaveKeepsTheFirstWavesReward()
		{
			Run("wavegiveup", eMainMode.Wave, () =>
			{
				Commands.Call("MainSceneMgr/aGoPanels[30]", "OnClicked_Ok", new string[0]);
				Pump(() => false, 1);
				BattleGo("WaveScene");
				Assert.True(Pump(() => Label("NewBattleManager/panel_battle_top_mgr/labelTowerInfo") == "Wave 2" && NewBattleManager.Instance.IsBattle, 40));
				// Pausing during the second wave brings up the give-up text, which names the one
				// wave already won.
				Commands.Call("NewBattleManager/rewardItemMgrForWave", "OnPause", new string[0]);
				Assert.Equal("중단하면 1 Wave 보상을 획득 합니다.", Label(WaveReward + "labelGiveUp"));
				Commands.Call("NewBattleManager/rewardItemMgrForWave", "OnClicked_WaveReward", new string[0]);
				Assert.True(Pump(() => Label(WaveReward + "BattleRewardBox_002/prefBattleRewardListObj(Clone)/labelJewel") == "5", 20));
				// 10100 is the start plus only the first wave's 100 gold, as the 5 jewels above
				// are one wave's.
				Assert.Equal(10100, (int)P3GameMgr.Instance.iGold);
			});
		}

		[Fact]
		public void GiantBossIsFoughtFromItsMinionsToTheBossAndItsPanelThenAsksToWaitForTheNextTry()
		{
			Run("giant", eMainMode.GiantBoss, () =>
			{
				Assert.Equal("거대 골렘", Label("MainSceneMgr/aGoPanels[29]/labelName"));
				Assert.Equal("300/300", Label("MainSceneMgr/aGoPanels[29]/labelHP"));
				Commands.Call("MainSceneMgr/aGoPanels[29]", "OnClicked_Ok", new string[0]);
				BattleGo("GaintBossScene");
				Assert.True(Pump(() => Label("NewBattleManager/m_uiGiantBossHp/m_EnemyName") == "Lv 1 거대 골렘", 5));
				// The minions' phase, then the boss's: its three parts (monster 2) and their HP bar.
				Assert.True(Pump(() => P3GameMgr.Instance.gaintBossMgr.IsGiantBossChild() && NewBattleManager.Instance.IsBattle, 20));
				Assert.True(Pump(() => P3GameMgr.Instance.gaintBossMgr.IsGiantBoss() && NewBattleManager.Instance.IsBattle, 40));
				// The boss phase puts three enemies of monster index 2 on the field, counted here.
				Assert.Equal(3, NewBattleManager.Instance.m_EnemyList.FindAll(e => ((P3Monster)e._P3Base).index == 2).Count);
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossHP") == "HP 0", 60));
				Assert.Equal(0f, NewBattleManager.Instance.m_uiGiantBossHp.m_EnemySlider.value);
				Commands.Call("NewBattleManager", "CloseGiantBossMessageBox_GoMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
				Pump(() => false, 3);
				// The next try's hour runs on the device's clock; its first second shows rounded up to 2 hours.
				System.Threading.Thread.Sleep(1000);
				// The second's sleep before reopening makes the retry countdown start from an
				// elapsed device time.
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "GiantBoss" });
				Pump(() => false, 3);
				// The panel now shows the boss's HP spent, with a wait message ending in minutes
				// instead of a full bar.
				Assert.Equal("0/300", Label("MainSceneMgr/aGoPanels[29]/labelHP"));
				Assert.EndsWith("분 후에 재도전할 수 있습니다.", Label("MainSceneMgr/aGoPanels[29]/labelRertyLeftTime"));
			});
		}

		[Fact]
		public void EventGiantBossIsAttackedForItsBPFromItsMinionsToTheBoss()
		{
			Run("eventgiant", eMainMode.EventGiantBoss, () =>
			{
				// The event's user info (its giant boss) comes with going to the event.
				Commands.Call("MainSceneMgr", "OnClicked_GoEvent", new string[0]);
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "EventGiantBoss" });
				Pump(() => false, 3);
				string panel = "MainSceneMgr/aGoPanels[" + (int)eMainMode.EventGiantBoss + "]";
				Assert.Equal("300/300", Label(panel + "/labelHP"));
				Assert.Equal("BP-2 [2배 공격]", Label(panel + "/labelSpecialAttack"));
				Commands.Call(panel, "OnClicked_NormalAttack", new string[0]);
				BattleGo("GaintBossScene");
				// The server account's BP is read directly to check that the attack charged it.
				Assert.True(Pump(() => Convert.ToInt32(GameServerHost.Account.Get("bp")) == 4, 10));
				Assert.True(Pump(() => P3GameMgr.Instance.eventgiantBossMgr.IsGiantBoss() && NewBattleManager.Instance.IsBattle, 60));
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossHP") == "HP 0", 60));
				// The server keeps the event boss's HP as a list of three values, all zero once it
				// is beaten.
				Assert.Equal(new System.Collections.Generic.List<int> { 0, 0, 0 }, GameServerHost.Account.Get("event_giant_hp"));
				// Back in the main scene its panel opens again, the boss's HP gone.
				Commands.Call("NewBattleManager", "CloseEventGiantBossMessageBox_GoMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" && Label(panel + "/labelHP") == "0/300", 20));
			});
		}

		[Fact]
		public void LeagueRewardPanelListsTheLeaguesByTheirRatingScore()
		{
			Run("league", eMainMode.PVP, () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_SubMenuButton_PVPLeagueReward", new string[0]);
				Pump(() => false, 2);
				// Rows are found by their object names; the gold league's row shows a rating of
				// 2000, the 005 row a rating of 0.
				Assert.Equal("골드 리그", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj001__3_1/labelPVPLeagueName"));
				Assert.Equal("2000", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj001__3_1/labelPVPRatingScore"));
				Assert.Equal("0", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj005__1_1/labelPVPRatingScore"));
			});
		}
	}
}
