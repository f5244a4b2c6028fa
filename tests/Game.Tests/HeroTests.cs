using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The hero jobs, from the main scene's hero list, through the game's own panels and the server stand-in.</summary>
	public class HeroTests
	{
		const string List = "MainSceneMgr/aGoPanels[7]/aScriptScrollView[1]/";
		const string Detail = "MainSceneMgr/aGoPanels[5]";

		/// <summary>Runs frames until the condition holds, giving the loopback servers real time.</summary>
		static bool Pump(Func<bool> condition, double seconds = 10)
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

		/// <summary>Frames for a while in real time, for the panels' moves and the loopback answers.</summary>
		static void Wait(double seconds)
		{
			Pump(() => false, seconds);
		}

		static string Text(string path)
		{
			return Commands.Find(path).GetComponents<UILabel>()[0].text;
		}

		/// <summary>A returning player (tutorial done) signs in and opens the hero list; run ends with the servers stopped.</summary>
		static void Run(Action job)
		{
			Engine.Reset();
			string savedData = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Program.StartServer();
			// The lists' pool of cards, as a new process starts it (an earlier test's was destroyed with its scene).
			Assert.NotNull(P3PrefabMemoryPoolMgr.Instance);
			try
			{
				GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
				Scenes.Install();
				Engine.LoadScene("SplashScene");
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
				Wait(2);
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroAndBag" });
				Wait(2);
				job();
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = savedData;
			}
		}

		[Fact]
		public void HeroListShowsTheAccountsHeroesAndTheDetailTheChosenOnesStats()
		{
			Run(() =>
			{
				int heroes = GameServerHost.Account.Heroes.Count;
				Assert.Equal(heroes.ToString(), Text("MainSceneMgr/aGoPanels[7]/labelCount1"));
				UIScrollViewInfinite list = Commands.Find(List.TrimEnd('/')).GetComponents<UIScrollViewInfinite>()[0];
				Assert.Equal(GameServerHost.Account.Heroes.Select(row => Convert.ToInt64(row["sn"])).OrderBy(sn => sn),
					list.GetObjList().Select(item => item.goTarget.GetComponents<UIHeroCard01Mgr>()[0].GetCharacter().iSN).OrderBy(sn => sn));

				Commands.Click(List + "item index:0");
				Wait(2);
				P3Character hero = P3GlobalDatas.currSelectedCharacter;
				Assert.Equal(hero.tiCharacter.NSL_name(), Text(Detail + "/scriptHeroInfoMgr/labelHeroName"));
				Assert.Equal("[b]1[-]", Text(Detail + "/scriptHeroInfoMgr/labelHeroLevel"));
				Assert.Equal(((int)hero.arrCombatStats[(int)eCombatStatType.HP]).ToString(), Text(Detail + "/scriptHeroInfoMgr/aLabelStats[1]"));
			});
		}

		[Fact]
		public void LevelUpUsesTheChosenHeroesAndShowsTheNewLevelAndGold()
		{
			Run(() =>
			{
				Commands.Click(List + "item index:1");
				Wait(2);
				long sn = P3GlobalDatas.currSelectedCharacter.iSN;
				int heroes = GameServerHost.Account.Heroes.Count;
				Commands.Call(Detail, "OnClicked_TabButton_HeroExpCompose", new string[0]);
				Wait(2);
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptScrollView/item index:0");
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptScrollView/item index:1");
				Commands.Call(Detail + "/scriptHeroExpComposeMgr", "OnClicked_Ok", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => P3GameMgr.Instance.iGold != 10000));
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptMainHeroExpComposeEffectMgr");
				Wait(1);

				Assert.Equal("[b]2[-]", Text(Detail + "/scriptHeroInfoMgr/labelHeroLevel"));
				Assert.Equal("2레벨이 되었습니다.", Text("SystemMsgMgr/prefSystemMessageHeroLevelUp(Clone)/labelMessage"));
				Assert.Equal("9,800", Text("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(heroes - 2, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal(heroes - 2, GameServerHost.Account.Heroes.Count);
				Assert.Equal(2, GameServerHost.Account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == sn)["job_level"]);
			});
		}
	}
}
