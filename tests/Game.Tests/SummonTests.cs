using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Summons and items, from the main scene's panels, answered by the server stand-in.</summary>
	public class SummonTests : IDisposable
	{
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

		/// <summary>Runs game seconds, as the typed command "wait" does.</summary>
		static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			Pump(() => Time.time >= end, 30);
		}

		/// <summary>A returning player (the saved guest id, so past the tutorial) signs in and reaches the main scene.</summary>
		public SummonTests()
		{
			Engine.Reset();
			_savedDataPath = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Program.StartServer();
			GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
			P3GameMgr.ResetInstance();
			PlayerPrefs.SetString(LoginSceneMgr.KEY_GUEST_ID, "guest_summon");
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" || (PanelBorderMgr.Instance != null && PanelBorderMgr.Instance.goMessage.activeSelf), 30));
			if (Application.loadedLevelName != "MainScene_New")
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
			Wait(5);
		}

		public void Dispose()
		{
			PatchServer.Stop();
			GameServerHost.Stop();
			Engine.PersistentDataPath = _savedDataPath;
		}

		readonly string _savedDataPath;

		static void Call(string path, string method, params string[] args)
		{
			Commands.Call(path, method, args);
		}

		static string Label(string path)
		{
			return Commands.Find(path).GetComponent<UILabel>().text;
		}

		[Fact]
		public void ElementSummonShowsTheNewHeroAddsItToTheHeroesAndSpendsTheCrystals()
		{
			const string panel = "MainSceneMgr/aGoPanels[8]";
			int heroes = P3GameMgr.Instance.dicCharacters.Count;
			Call("MainSceneMgr", "ProcMenuButton", "HeroSummon");
			Call(panel, "OnClicked_Element1");
			Call(panel, "OnClicked_SummonGo");
			Wait(10);
			Assert.Equal(heroes + 1, P3GameMgr.Instance.dicCharacters.Count);
			Assert.Equal(P3GlobalDatas.currSelectedCharacter.tiCharacter.NSL_name(), Label(panel + "/labelName"));

			// The free summon is spent; the next one takes the five fire crystals, the third finds none.
			Call(panel, "OnClicked_SummonGo");
			Wait(10);
			Assert.Equal(heroes + 2, P3GameMgr.Instance.dicCharacters.Count);
			Assert.Equal("0/5", Label(panel + "/aElementButtons[1]/Label"));
			Call(panel, "OnClicked_SummonGo");
			Assert.Equal(heroes + 2, P3GameMgr.Instance.dicCharacters.Count);
			Assert.Contains("정수가 부족합니다", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
		}
	}
}
