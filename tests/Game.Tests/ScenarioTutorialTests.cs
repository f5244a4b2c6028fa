using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class ScenarioTutorialTests
	{
		static string s_SavedDataPath;
		static TextWriter s_Out;

		/// <summary>
		/// A fresh start of the game, as a new player (step 0) or a returning one whose account has
		/// reached the given tutorial step, to the main scene's first tutorial; the output is kept.
		/// </summary>
		static StringWriter Start(int tutorialFlag)
		{
			Engine.Reset();
			s_SavedDataPath = Engine.PersistentDataPath;
			Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			P3GameMgr.ResetInstance();
			PanelTutorialMgr.Clear();
			StringWriter log = new StringWriter();
			s_Out = Console.Out;
			Console.SetOut(TextWriter.Synchronized(log));
			Program.StartServer();
			if (tutorialFlag > 0)
			{
				PlayerPrefs.SetString(LoginSceneMgr.KEY_GUEST_ID, "guest_returning");
				GameServerHost.Account.Set("tutorial_flag", tutorialFlag);
			}
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
			Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" && PanelTutorialMgr.isRunning, 30));
			return log;
		}

		static void Stop()
		{
			Engine.PersistentDataPath = s_SavedDataPath;
			Console.SetOut(s_Out);
			PatchServer.Stop();
			GameServerHost.Stop();
		}

		/// <summary>The player touches the highlighted box (a first touch on a typing text ends the typing) until the step is done.</summary>
		static void TouchUntil(Func<bool> done)
		{
			for (int i = 0; i < 30 && !done(); i++)
			{
				Commands.Call("SystemMsgMgr/_PanelTutorial", "OnClicked_SelectBox1", new string[0]);
				Pump(() => false, 0.2);
				Engine.RunFor(1.5f);
			}
			Assert.True(done());
		}

		/// <summary>The helper's words once they are typed out.</summary>
		static string TutorialText()
		{
			UITutorialTextBoxMgr textBox = PanelTutorialMgr.Instance.scriptUITutorialTextBoxMgr;
			Assert.True(textBox.gameObject.activeInHierarchy && Pump(() => textBox.typewriterEffect.isTextEnd, 10));
			return textBox.typewriterEffect.textLabel.text;
		}

		static int ServerStep()
		{
			return Convert.ToInt32(GameServerHost.Account.Get("tutorial_flag"));
		}

		static bool InParty(int slot, int jobIndex)
		{
			P3Character member = P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMembers[slot];
			return member != null && member.iJobIndex == jobIndex;
		}

		[Fact]
		public void PrologueScenarioPlaysAfterTheLoginThenTheNicknameStepOpens()
		{
			StringWriter log = Start(0);
			try
			{
				string text = log.ToString();
				Assert.Contains("Scenario Play : #0", text);
				Assert.Contains("프롤로그", text);
				Assert.True(text.IndexOf("Scenario End : #0") < text.IndexOf("ShowTutorial : InputUserNickName"));
				Assert.False(P3AdvEngineMgr.IsPlaying);
				Assert.Equal(eTutorialType.InputUserNickName, PanelTutorialMgr.currTutorialType);
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void NicknameStepLeadsThroughTheTowerToTheFirstFloorWithTheTutorialParty()
		{
			Start(0);
			try
			{
				Commands.Type("MainSceneMgr/scriptUIInputUserNicknameMgr/inputUserNickname", "Hero1");
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear && ServerStep() == 1, 10));
				Assert.Equal("첫 시나리오를 진행해 볼까요?", TutorialText());
				Assert.True(InParty(1, 241) && InParty(2, 43));

				TouchUntil(() => Application.loadedLevelName == "DungeonTacticsScene");
				Assert.Equal("Hero1", (string)P3GameMgr.originalInstance.account.userNickName);
				Assert.Equal(1, P3GlobalDatas.currTowerDungeonTableIndex);
				// The first floor's battle runs as the puzzle tutorial.
				Assert.True(PuzzleTutorialMgr.Instance.IsPuzzleTutorial());
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void HeroSummonStepOpensTheSummonPanelAndRecordsTheStep()
		{
			Start((int)eTutorialType.Scenario1_Clear);
			try
			{
				Assert.Equal(eTutorialType.HeroSummon, PanelTutorialMgr.currTutorialType);
				TouchUntil(() => ServerStep() == (int)eTutorialType.HeroSummon);
				Assert.Equal(eMainMode.HeroSummon, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void GetPartyMemberAStepPutsTheSummonedHeroInTheParty()
		{
			Start((int)eTutorialType.HeroSummon);
			try
			{
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario2_Clear && ServerStep() == (int)eTutorialType.GetPartyMemberA, 10));
				Assert.True(InParty(3, 78));
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void FloorMissionAndChapterRewardStepsGiveAJewelAndLeadToTheSecondSummon()
		{
			Start((int)eTutorialType.Scenario2_Clear);
			try
			{
				int jewels = P3GameMgr.Instance.iJewel;
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.ChapterReward);
				Assert.Equal(jewels + 1, (int)P3GameMgr.Instance.iJewel);
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2);
				Assert.True(Pump(() => ServerStep() == (int)eTutorialType.ChapterReward, 5));
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void GetPartyMemberBStepEndsTheFirstTutorialOnTheAccountsOwnData()
		{
			Start((int)eTutorialType.HeroSummon2);
			try
			{
				P3GameMgr tutorialData = P3GameMgr.Instance;
				Assert.True(InParty(4, 242));
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario3_Clear);
				Assert.Null(P3GameMgr.originalInstance);
				Assert.NotSame(tutorialData, P3GameMgr.Instance);
				Assert.True(Pump(() => ServerStep() == (int)eTutorialType.OfflineModeComplete, 5));
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void ThirdScenarioCompleteStepReturnsToTheMainSceneForTheHeroExpStep()
		{
			StringWriter log = Start((int)eTutorialType.Scenario3_Clear);
			try
			{
				Assert.Contains("ShowTutorial : Scenario3_Complete", log.ToString());
				Assert.Equal(eTutorialType.HeroExp, PanelTutorialMgr.currTutorialType);
				Assert.Equal(eMainMode.Room, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void RewardStepAsksTheServerForTheRewardAndSaysItCame()
		{
			Start((int)eTutorialType.RecvAchievementReward);
			try
			{
				Assert.True(Pump(() => SystemMsgMgr.Instance.GetComponentsInChildren<UILabel>().Any(l => l.text.StartsWith("튜토리얼 보상이 지급되었습니다")), 10));
				Assert.Equal((int)eTutorialType.Reward1, ServerStep());
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void ScenarioViewerPlaysAChapterSeenWithItsTitleToItsEnd()
		{
			StringWriter log = Start((int)eTutorialType.Scenario1_Clear);
			try
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_ScenarioViewer", new string[0]);
				Engine.RunFor(1f);
				UIMapScenarioMgr chapter = Commands.Find("FloorObj002_001").GetComponent<UIMapScenarioMgr>();
				Assert.Equal("시나리오 1", chapter.labelScenarioIndex.text);
				Assert.True(chapter.goButton01.GetComponent<UIButton>().isEnabled);

				chapter.OnClicked_Button01();
				Assert.True(P3AdvEngineMgr.IsPlaying);
				Assert.True(Pump(() => P3AdvEngineMgr.Instance.goScenario.activeSelf, 5));
				Assert.StartsWith("제 1 화", P3AdvEngineMgr.Instance.textScenarioName.text);
				Engine.RunFor(12f);
				Assert.False(P3AdvEngineMgr.IsPlaying);
				Assert.Contains("제 1 화 전편", log.ToString());
				Assert.Contains("Scenario End : #1-1", log.ToString());
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void ScenarioSceneLoadsTheGameTablesFromTheBundles()
		{
			Engine.Reset();
			s_SavedDataPath = Engine.PersistentDataPath;
			s_Out = Console.Out;
			Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Program.StartServer();
			try
			{
				Scenes.Install();
				Engine.LoadScene("ScenarioSceneMgr");
				// The first run asks before the data download; the player confirms.
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				Assert.True(Pump(() => P3TableMgr.Instance.isLoadSucc, 30));
				Assert.Equal("숲 1", ((P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, 1)).NSL_scenario_name());
			}
			finally
			{
				Stop();
			}
		}
	}
}
