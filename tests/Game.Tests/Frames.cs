using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	static class Frames
	{
		/// <summary>Runs frames until the condition holds, giving the loopback servers real time; false when the seconds run out first.</summary>
		public static bool Pump(Func<bool> condition, double seconds = 30)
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

		/// <summary>The text of the label at the path, null when no active object stands there.</summary>
		public static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		/// <summary>A returning player (past the tutorial) signs in from the start, in a run with saved data and game data of
		/// its own, reaches the main scene with party 1 chosen and does the job; the servers stop after it. Before the
		/// login, before may change the server's account.</summary>
		public static void FromStart(string folder, Action job, Action<Account> before = null)
		{
			string saved = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(saved, folder);
			if (System.IO.Directory.Exists(Engine.PersistentDataPath))
				System.IO.Directory.Delete(Engine.PersistentDataPath, true);
			Engine.Reset();
			P3GameMgr.ResetInstance();
			// The pool of list rows lives as long as the game runs; after the engine's reset it is made again, as at a start.
			P3PrefabMemoryPoolMgr.Instance.Init();
			Program.StartServer();
			try
			{
				GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
				if (before != null)
					before(GameServerHost.Account);
				Scenes.Install();
				Engine.LoadScene("SplashScene");
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[1]", "ChangeCurrentParty", new[] { "1", "True" });
				Pump(() => false, 1);
				job();
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = saved;
			}
		}

		/// <summary>The tower's floor chosen and its battle ready's start: the dungeon scene loads.</summary>
		public static void EnterFloor(int floor)
		{
			Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Tower", new string[0]);
			Assert.True(Pump(() => P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList, 10));
			Pump(() => false, 3);
			Commands.Call("MainSceneMgr/aGoPanels[3]", "OnClicked_Floor", new[] { floor.ToString() });
			Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.BattleReady, 5));
			Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
			Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "DungeonTacticsScene", 10));
		}
	}
}
