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
			FromStart(folder, () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { mode.ToString() });
				Pump(() => false, 3);
				job();
			});
		}

		static void BattleGo(string scene)
		{
			Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
			Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == scene, 10));
		}

		const string WaveReward = "NewBattleManager/rewardItemMgrForWave/go_UIReward/";

		[Fact]
		public void WaveDungeonIsFoughtWaveByWaveToItsResultWhoseRewardsLeadBackToTheMainScene()
		{
			Run("wave", eMainMode.Wave, () =>
			{
				Assert.Equal("심연의 던전에 도전하기\n남은횟수 : 2", Label("MainSceneMgr/aGoPanels[30]/labelMessage1"));
				Commands.Call("MainSceneMgr/aGoPanels[30]", "OnClicked_Ok", new string[0]);
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[4]/labelTitle") == "심연 1", 5));
				BattleGo("WaveScene");
				Assert.True(Pump(() => Label("NewBattleManager/panel_battle_top_mgr/labelTowerInfo") == "Wave 2", 40));
				// Both waves won: the result's jewels (5 a wave) in the reward list, the gold on the account.
				Assert.True(Pump(() => Label(WaveReward + "BattleRewardBox_002/prefBattleRewardListObj(Clone)/labelJewel") == "10", 40));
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
				Commands.Call("NewBattleManager/rewardItemMgrForWave", "OnPause", new string[0]);
				Assert.Equal("중단하면 1 Wave 보상을 획득 합니다.", Label(WaveReward + "labelGiveUp"));
				Commands.Call("NewBattleManager/rewardItemMgrForWave", "OnClicked_WaveReward", new string[0]);
				Assert.True(Pump(() => Label(WaveReward + "BattleRewardBox_002/prefBattleRewardListObj(Clone)/labelJewel") == "5", 20));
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
				Assert.Equal(3, NewBattleManager.Instance.m_EnemyList.FindAll(e => ((P3Monster)e._P3Base).index == 2).Count);
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossHP") == "HP 0", 60));
				Assert.Equal(0f, NewBattleManager.Instance.m_uiGiantBossHp.m_EnemySlider.value);
				Commands.Call("NewBattleManager", "CloseGiantBossMessageBox_GoMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "GiantBoss" });
				Pump(() => false, 3);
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
				Assert.True(Pump(() => Convert.ToInt32(GameServerHost.Account.Get("bp")) == 4, 10));
				Assert.True(Pump(() => P3GameMgr.Instance.eventgiantBossMgr.IsGiantBoss() && NewBattleManager.Instance.IsBattle, 60));
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossHP") == "HP 0", 60));
				Assert.Equal(new System.Collections.Generic.List<int> { 0, 0, 0 }, GameServerHost.Account.Get("event_giant_hp"));
				// Back in the main scene its panel opens again, the boss's HP gone.
				Commands.Call("NewBattleManager", "CloseEventGiantBossMessageBox_GoMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" && Label(panel + "/labelHP") == "0/300", 20));
			});
		}

		[Fact]
		public void WantedMonsterIsAttackedWithAKeyInTheSuperBossScene()
		{
			Run("superboss", eMainMode.SuperBoss, () =>
			{
				Assert.Equal("3/3", Label("MainSceneMgr/aGoPanels[28]/labelWantedMonKeyCount"));
				Commands.Call("MainSceneMgr/aGoPanels[28]/scriptGrid/SuperBossListObj000_1", "OnClicked_GoKey", new string[0]);
				Assert.True(Pump(() => Label("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/labelMessage") == "추적기를 1개 사용해서 토끼단을 토벌합니다.", 5));
				Commands.Click("SystemMsgMgr/prefSystemMsgWantedMon(Clone)/goButtonOk");
				Assert.True(Pump(() => Application.loadedLevelName == "SuperBossScene", 10));
				Assert.True(Pump(() => Convert.ToInt32(GameServerHost.Account.Get("boss_key")) == 2, 10));
				Assert.Equal("<1Lv 현상수배 오우거>", Label("SuperBossBase/scriptPanelWantedMgr/wanted_enemy_party/labelPartyName"));
				Commands.Call("NewBattleManager", "GoToMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
			});
		}

		[Fact]
		public void PvPAsksForAPartyThenMatchesAnOpponentAndLoadsThePvPScene()
		{
			Run("pvp", eMainMode.PVP, () =>
			{
				Assert.Equal("브론즈 리그 0", Label("MainSceneMgr/aGoPanels[24]/labelPVPLeagueName"));
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				Assert.Equal("PVP용 파티에 영웅이 하나도 없습니다. 진행할 수 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Pump(() => false, 1);
				Commands.Call("SystemMsgMgr", "CloseMessage", new string[0]);
				Pump(() => false, 1);
				Commands.Click("MainSceneMgr/aGoPanels[24]/scriptUIMainPartyListObjMgr/aScriptUIMainRoomHeroMgrs[1]");
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroSelect && PanelBorderMgr.Instance.IsInputAble(), 10));
				Assert.True(Pump(() => !string.IsNullOrEmpty(Label("MainSceneMgr/aGoPanels[6]/scriptScrollView/item index:0/labelName")), 10));
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr/aGoPanels[6]/scriptScrollView/item index:0", "OnClicked_Button", new string[0]);
				Assert.True(Pump(() => P3GameMgr.Instance.partyListMgr.aPartyMgrs[0].IsHaveMember(), 10));
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.PVP && PanelBorderMgr.Instance.IsInputAble(), 20));
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr/aGoPanels[24]", "OnClicked_PVPMatchingStart", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "PvPScene", 10));
				Assert.Equal(4, Convert.ToInt32(GameServerHost.Account.Get("bp")));
				Assert.True(Pump(() => Label("NewBattleManager/panel_battle_top_mgr/labelTowerInfo") == "대전", 5));
			});
		}

		[Fact]
		public void LeagueRewardPanelListsTheLeaguesByTheirRatingScore()
		{
			Run("league", eMainMode.PVPLeagueReward, () =>
			{
				Assert.Equal("골드 리그", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj001__3_1/labelPVPLeagueName"));
				Assert.Equal("2000", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj001__3_1/labelPVPRatingScore"));
				Assert.Equal("0", Label("MainSceneMgr/aGoPanels[25]/scriptUIGridForPVP/PVPLeagueRewardListObj005__1_1/labelPVPRatingScore"));
			});
		}

		[Fact]
		public void CastleShowsItsPartyAndItsAttackPanelAsksForASearchBeforeTheAttack()
		{
			Run("castle", eMainMode.Castle, () =>
			{
				Assert.Equal("Lv 1", Label("MainSceneMgr/aGoPanels[26]/labelCastleLv"));
				Assert.Equal("690", Label("MainSceneMgr/aGoPanels[26]/CastlePartyObj001/labelTotalHp"));
				Commands.Call("MainSceneMgr/aGoPanels[26]", "OnClickAttackReady", new string[0]);
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.CastleAttack, 5));
				Pump(() => false, 2);
				Commands.Call("MainSceneMgr/aGoPanels[27]", "OnClicked_Matching", new string[0]);
				Assert.Equal("상대를 검색한 다음 공격 할 수 있습니다.", Label("SystemMsgMgr/prefSystemSimpleMessage(Clone)/labelMessage_Full"));
			});
		}
	}
}
