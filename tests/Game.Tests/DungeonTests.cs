using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DungeonTests
	{
		/// <summary>Runs frames until the condition holds, giving the loopback servers real time.</summary>
		static bool Pump(Func<bool> condition, double seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					return false;
				Engine.Frame();
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>A returning player (past the tutorial) signs in and reaches the main scene with party 1 chosen.</summary>
		static void ToMainScene()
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
		}

		[Fact]
		public void TowerListsTheFloorsAndTheChosenFloorsBattleReadyLoadsTheDungeonScene()
		{
			string saved = Engine.PersistentDataPath;
			// Saved data of its own: the downloaded data of this run does not show in another test's.
			Engine.PersistentDataPath = System.IO.Path.Combine(saved, "dungeon");
			Engine.Reset();
			Program.StartServer();
			try
			{
				ToMainScene();
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Tower", new string[0]);
				Assert.True(Pump(() => GameObject.Find("FloorObj003_003") != null && P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList, 10));
				Pump(() => false, 3);
				Assert.Equal("[c]숲 3[/c]", GameObject.Find("FloorObj003_003").transform.Find("labelFloorName").GetComponent<UILabel>().text);

				Commands.Call("MainSceneMgr/aGoPanels[3]", "OnClicked_Floor", new[] { "1" });
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.BattleReady, 5));
				GameObject ready = P3GlobalDatas.scriptMainSceneMgr.aGoPanels[(int)eMainMode.BattleReady];
				Assert.Equal("숲 1", ready.transform.Find("labelTitle").GetComponent<UILabel>().text);
				Assert.Equal("530", ready.transform.Find("aLabelPartyStat[1]").GetComponent<UILabel>().text);

				Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
				Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "DungeonTacticsScene", 10));
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = saved;
			}
		}
	}
}
