using System;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	static class Frames
	{
		/// <summary>Runs frames until the condition holds; false when the game's seconds (as Engine.RunUntil counts them) run out
		/// first. A frame's requests are answered in the next frame: the Photon and WWW stand-ins wait there for the loopback servers.</summary>
		public static bool Pump(Func<bool> condition, double seconds = 30)
		{
			return Engine.RunUntil(condition, (float)seconds);
		}

		/// <summary>The text of the label at the path, null when no active object stands there.</summary>
		public static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		/// <summary>A run of the host as a new play of the game starts it: saved data and game data of its own, the game's
		/// statics as at a start, the servers started and the scenes installed; before may change the server's account
		/// first. The servers stop after the job.</summary>
		public static void InHost(string folder, Action job, Action<Account> before = null)
		{
			string saved = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(saved, folder);
			if (System.IO.Directory.Exists(Engine.PersistentDataPath))
				System.IO.Directory.Delete(Engine.PersistentDataPath, true);
			NewPlay();
			Program.StartServer();
			try
			{
				if (before != null)
					before(GameServerHost.Account);
				Scenes.Install();
				job();
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = saved;
			}
		}

		/// <summary>The game started again (its saved data and the server's account kept) to the main scene.</summary>
		public static void Restart()
		{
			NewPlay();
			Scenes.Install();
			EnterMainScene();
			Pump(() => false, 3);
		}

		/// <summary>The game's objects and statics as a new play finds them.</summary>
		static void NewPlay()
		{
			Engine.Reset();
			P3GameMgr.ResetInstance();
			PanelTutorialMgr.Clear();
			P3GlobalDatas.Clear();
			P3GlobalDatas.bIsCheckAttendance = false;
			P3GlobalDatas.bIsEventFirst = false;
			P3GlobalDatas.bIsEventAttendance = false;
			P3GlobalDatas.currHeroAndBagTabType = PanelMainHeroAndBagMgr.eTabType.Hero;
			P3GlobalDatas.aCurrSortType = new int[10];
			// The quests are linked once a play (a static flag only the quest reset clears).
			typeof(P3QuestMgr).GetField("_isRunLoadLate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			PhotonClient._chatClient = null;
			PhotonClient.chat_string_list.Clear();
			PhotonClient.chat_channel_list.Clear();
			// The pool of list rows lives as long as the game runs; after the engine's reset it is made again, as at a start.
			P3PrefabMemoryPoolMgr.Instance.Init();
		}

		/// <summary>The splash, the data download confirmed on a first run, the login: the main scene is in.</summary>
		public static void EnterMainScene()
		{
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" || (PanelBorderMgr.Instance != null && PanelBorderMgr.Instance.goMessage.activeSelf), 20));
			if (Application.loadedLevelName != "MainScene_New")
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
		}

		/// <summary>A player at the tutorial's step (0: a new account) signs in from the start, in a run of its own (InHost),
		/// reaches the main scene and does the job.</summary>
		public static void FromTutorialStep(string folder, int step, Action job)
		{
			InHost(folder, () =>
			{
				EnterMainScene();
				job();
			}, account => account.Set("tutorial_flag", step));
		}

		/// <summary>A returning player (past the tutorial) signs in from the start, in a run of its own (InHost), reaches
		/// the main scene, closes the attendance panels, chooses party 1 and does the job. Before the login, before may change
		/// the server's account.</summary>
		public static void FromStart(string folder, Action job, Action<Account> before = null)
		{
			InHost(folder, () =>
			{
				EnterMainScene();
				CloseAttendance();
				Commands.Call("MainSceneMgr/aGoPanels[1]", "ChangeCurrentParty", new[] { "1", "True" });
				Pump(() => false, 1);
				job();
			}, account =>
			{
				account.Set("tutorial_flag", (int)eTutorialType._End);
				if (before != null)
					before(account);
			});
		}

		/// <summary>The attendance panel that opens after the login, then the login event's, closed as a player closes them:
		/// the room is shown.</summary>
		public static void CloseAttendance()
		{
			foreach (eMainMode mode in new[] { eMainMode.Attendance, eMainMode.EventAttendance })
			{
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == mode && PanelBorderMgr.Instance.IsInputAble(), 10));
				Commands.Call("MainSceneMgr", "OnClicked_ClosePanel", new string[0]);
			}
			Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Room && PanelBorderMgr.Instance.IsInputAble(), 10));
		}

		/// <summary>The tower's floor chosen and its battle ready's start: the dungeon scene loads and its board takes touches.</summary>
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
			Assert.True(Pump(() => P3GlobalBattleDatas._puzzleController != null && !P3GlobalBattleDatas._puzzleController.clicklock, 15));
		}

		/// <summary>The floor's key monster touched: the party beats it and walks through its door to the floor's result.</summary>
		public static UIBattleRewardMgr BeatKeyMonster()
		{
			PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
			Commands.Click(Commands.PathOf(logic.GetBlock(logic.DoorPos).gameObject));
			UIBattleRewardMgr reward = logic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
			Assert.True(Pump(() => reward.goPartyHerosOnlyRoot.activeInHierarchy && reward.labelAddUserExp.text == "XP +" + DungeonChanges.RewardUserExp, 60));
			return reward;
		}
	}
}
