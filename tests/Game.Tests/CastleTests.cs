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
		const string Castle = "MainSceneMgr/aGoPanels[26]";
		const string Attack = "MainSceneMgr/aGoPanels[27]";

		static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		static void Call(string path, string method)
		{
			Commands.Call(path, method, new string[0]);
			Pump(() => false, 1);
		}

		/// <summary>A returning player (past the tutorial) signs in, reaches the main scene with party 1 chosen and opens the castle.</summary>
		static void Run(string folder, Action job)
		{
			string saved = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(saved, folder);
			if (System.IO.Directory.Exists(Engine.PersistentDataPath))
				System.IO.Directory.Delete(Engine.PersistentDataPath, true);
			Engine.Reset();
			// Each test is a new run: its game data (and castle) made anew, as at a start.
			P3GameMgr.ResetInstance();
			P3PrefabMemoryPoolMgr.Instance.Init();
			Program.StartServer();
			try
			{
				GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
				Scenes.Install();
				Engine.LoadScene("SplashScene");
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[1]", "ChangeCurrentParty", new[] { "1", "True" });
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { eMainMode.Castle.ToString() });
				Assert.True(Pump(() => Label(Castle + "/CastlePartyObj001/labelTotalHp") != null, 10));
				job();
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = saved;
			}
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
				Assert.True(Pump(() => GameServerHost.Account.Get("castle_party") != null, 5));
				List<dralelor.DevilCastleParty> parties = (List<dralelor.DevilCastleParty>)GameServerHost.Account.Get("castle_party");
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
				Call(Attack, "OnClicked_Matching");
				Assert.Equal("상대를 검색한 다음 공격 할 수 있습니다.", Label("SystemMsgMgr/prefSystemSimpleMessage(Clone)/labelMessage_Full"));
				Call(Attack, "OnClicked_Search");
				Assert.True(Pump(() => Label(Attack + "/labelEnemyNick") == "Dorin", 5));
				Assert.Equal("200", Label(Attack + "/aScriptCastlePartyForEnemy[1]/labelTotalHp"));
				Assert.Equal("9,900", Label("UIMainTopInfoMgr/labelGold"));
				Call(Attack, "OnClicked_Matching");
				Assert.True(Pump(() => Application.loadedLevelName == "CastleScene", 10));
				Assert.True(Pump(() => !string.IsNullOrEmpty(Label("PanelCastleResultMgr/labelPVPResultTotalWinLose")), 60));
				Assert.Equal("[c][00ff00]1승 [ff0000]0패 [00ffff][-][/c]", Label("PanelCastleResultMgr/labelPVPResultTotalWinLose"));
				Assert.Equal("[c][ffff00]+500[-][/c]", Label("PanelCastleResultMgr/labelPVPResultGold"));
				Call("PanelCastleResultMgr", "OnClicked_GoMain");
				Assert.True(Pump(() => Label(Castle + "/labelLeagueScore") == "10", 30));
			});
		}

		[Fact]
		public void TheHarvestBringsGoldAndCrystalsThatPayTheLevelUp()
		{
			Run("castle-harvest", () =>
			{
				Call(Castle, "OnClickPlay");
				Pump(() => false, 6);
				Call(Castle, "OnClickHarvest");
				Assert.Equal("1000", Label("SystemMsgMgr/prefSystemMsgRecvHarvestResult(Clone)/scriptRewardMgr/goGrid/RewardListObj000/labelGold"));
				Assert.Equal("5", Label("SystemMsgMgr/prefSystemMsgRecvHarvestResult(Clone)/scriptRewardMgr/goGrid/RewardListObj002/labelElement"));
				Call(Castle, "CloseMessageToCastleReward");
				Call(Castle, "OnClickLevelUp");
				Call("SystemMsgMgr/prefSystemMsgRecvCastLvUp(Clone)", "ClickDevilCastleLevelUP");
				Assert.True(Pump(() => Label(Castle + "/labelCastleLv") == "Lv 2", 5));
				Assert.Equal("1,000", Label("UIMainTopInfoMgr/labelGold"));
			});
		}
	}
}
