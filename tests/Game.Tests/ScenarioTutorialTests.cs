/*
 * Walks the first tutorial step by step, checking both the client and the in-process game server,
 * and also covers the scenario viewer, the enchant guide, the ether evolution step and the table
 * download of the scenario scene. Most tests start through Play, which captures console output and
 * waits until the first main-scene tutorial is showing before running its job. TouchUntil advances
 * a step by pressing the highlighted box. ServerStep reads the step that the server's account has
 * recorded, so a test can check that client and server agree. Tests that need no tutorial start
 * call the Frames helpers directly, sometimes with a hook that edits the account before the run.
 */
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
		/// <summary>
		/// A player at the given tutorial step (0: a new account) starts the game in a run of its own (Frames.FromTutorialStep)
		/// up to the main scene's first tutorial; the job gets the output so far.
		/// </summary>
		static void Play(string folder, int tutorialFlag, Action<StringWriter> job)
		{
			// Keep the real writer so the finally block can restore it even when an assertion in
			// the job throws; otherwise later tests would keep writing into this log.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			// Synchronized guards the StringWriter against game output written from other threads;
			// the job still reads the same underlying log.
			Console.SetOut(TextWriter.Synchronized(log));
			try
			{
				FromTutorialStep(folder, tutorialFlag, () =>
				{
					// The job runs only after the tutorial panel is up, so the log it receives
					// holds everything logged up to the first main-scene tutorial.
					Assert.True(Pump(() => PanelTutorialMgr.isRunning, 30));
					job(log);
				});
			}
			finally
			{
				Console.SetOut(console);
			}
		}

		/// <summary>The player touches the highlighted box (a first touch on a typing text ends the typing) until the step is done.</summary>
		static void TouchUntil(Func<bool> done)
		{
			// At most 30 touches; if done already holds, no touch is made.
			for (int i = 0; i < 30 && !done(); i++)
			{
				Commands.Call("SystemMsgMgr/_PanelTutorial", "OnClicked_SelectBox1", new string[0]);
				// A 0.2 pump that cannot end early, then 1.5 of engine time, lets the typing, the
				// step change and any server round trip finish before done is checked again.
				Pump(() => false, 0.2);
				Engine.RunFor(1.5f);
			}
			// Fails when 30 touches did not complete the step.
			Assert.True(done());
		}

		/// <summary>The helper's words once they are typed out.</summary>
		static string TutorialText()
		{
			UITutorialTextBoxMgr textBox = PanelTutorialMgr.Instance.scriptUITutorialTextBoxMgr;
			// Waits for the typewriter to finish, because reading the label earlier could return
			// partly typed text.
			Assert.True(textBox.gameObject.activeInHierarchy && Pump(() => textBox.typewriterEffect.isTextEnd, 10));
			return textBox.typewriterEffect.textLabel.text;
		}

		static int ServerStep()
		{
			// The account stores the flag as an object, so it is converted rather than cast.
			return Convert.ToInt32(GameServerHost.Account.Get("tutorial_flag"));
		}

		static bool InParty(int slot, int jobIndex)
		{
			// Party index 1 is the one these tutorial checks read; an empty slot yields false
			// rather than an exception.
			P3Character member = P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMembers[slot];
			return member != null && member.iJobIndex == jobIndex;
		}

		[Fact]
		public void PrologueScenarioPlaysAfterTheLoginThenTheNicknameStepOpens()
		{
			Play("prologue", 0, log =>
			{
				string text = log.ToString();
				Assert.Contains("Scenario Play : #0", text);
				Assert.Contains("프롤로그", text);
				// The prologue must be logged as ended before the nickname tutorial is shown.
				Assert.True(text.IndexOf("Scenario End : #0") < text.IndexOf("ShowTutorial : InputUserNickName"));
				Assert.False(P3AdvEngineMgr.IsPlaying);
				Assert.Equal(eTutorialType.InputUserNickName, PanelTutorialMgr.currTutorialType);
			});
		}

		[Fact]
		public void NicknameStepLeadsThroughTheTowerToTheFirstFloorWithTheTutorialParty()
		{
			Play("nickstep", 0, log =>
			{
				Commands.Type("MainSceneMgr/scriptUIInputUserNicknameMgr/inputUserNickname", "Hero1");
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				// The step must change on the client and on the server (flag 1) within the same
				// wait.
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear && ServerStep() == 1, 10));
				Assert.Equal("첫 시나리오를 진행해 볼까요?", TutorialText());
				Assert.True(InParty(1, 241) && InParty(2, 43));

				TouchUntil(() => Application.loadedLevelName == "DungeonTacticsScene");
				// The nickname is read from originalInstance, which holds the account's own data
				// while the tutorial plays on separate data.
				Assert.Equal("Hero1", (string)P3GameMgr.originalInstance.account.userNickName);
				Assert.Equal(1, P3GlobalDatas.currTowerDungeonTableIndex);
				// The first floor's battle runs as the puzzle tutorial.
				Assert.True(PuzzleTutorialMgr.Instance.IsPuzzleTutorial());
			});
		}

		[Fact]
		public void HeroSummonStepOpensTheSummonPanelAndRecordsTheStep()
		{
			Play("summonstep", (int)eTutorialType.Scenario1_Clear, log =>
			{
				Assert.Equal(eTutorialType.HeroSummon, PanelTutorialMgr.currTutorialType);
				// Touches continue until the server, not just the client, has recorded the
				// HeroSummon step.
				TouchUntil(() => ServerStep() == (int)eTutorialType.HeroSummon);
				Assert.Equal(eMainMode.HeroSummon, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
			});
		}

		[Fact]
		public void GetPartyMemberAStepPutsTheSummonedHeroInTheParty()
		{
			Play("memberA", (int)eTutorialType.HeroSummon, log =>
			{
				// The client moves on to Scenario2_Clear while the server records GetPartyMemberA,
				// so both conditions are polled together.
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario2_Clear && ServerStep() == (int)eTutorialType.GetPartyMemberA, 10));
				Assert.True(InParty(3, 78));
			});
		}

		[Fact]
		public void FloorMissionAndChapterRewardStepsGiveAJewelAndLeadToTheSecondSummon()
		{
			Play("chapter", (int)eTutorialType.Scenario2_Clear, log =>
			{
				// Jewel count before the floor mission; the chapter reward must add exactly one.
				int jewels = P3GameMgr.Instance.iJewel;
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.ChapterReward);
				Assert.Equal(jewels + 1, (int)P3GameMgr.Instance.iJewel);
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2);
				// The server records ChapterReward after the client has already moved on to
				// HeroSummon2, hence the short poll.
				Assert.True(Pump(() => ServerStep() == (int)eTutorialType.ChapterReward, 5));
			});
		}

		[Fact]
		public void GetPartyMemberBStepEndsTheFirstTutorialOnTheAccountsOwnData()
		{
			Play("memberB", (int)eTutorialType.HeroSummon2, log =>
			{
				// Reference to the tutorial-time game data, used to show that it is replaced when
				// the tutorial ends.
				P3GameMgr tutorialData = P3GameMgr.Instance;
				Assert.True(InParty(4, 242));
				TouchUntil(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario3_Clear);
				// When the first tutorial ends, originalInstance is cleared and Instance becomes a
				// different object, meaning the account's own data is back in use.
				Assert.Null(P3GameMgr.originalInstance);
				Assert.NotSame(tutorialData, P3GameMgr.Instance);
				Assert.True(Pump(() => ServerStep() == (int)eTutorialType.OfflineModeComplete, 5));
			});
		}

		[Fact]
		public void ThirdScenarioCompleteStepReturnsToTheMainSceneForTheHeroExpStep()
		{
			Play("scenario3", (int)eTutorialType.Scenario3_Clear, log =>
			{
				Assert.Contains("ShowTutorial : Scenario3_Complete", log.ToString());
				Assert.Equal(eTutorialType.HeroExp, PanelTutorialMgr.currTutorialType);
				Assert.Equal(eMainMode.Room, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
			});
		}

		[Fact]
		public void RewardStepAsksTheServerForTheRewardAndSaysItCame()
		{
			Play("reward", (int)eTutorialType.RecvAchievementReward, log =>
			{
				// Every UILabel under the message manager is searched, since the reward notice's
				// label has no fixed path here.
				Assert.True(Pump(() => SystemMsgMgr.Instance.GetComponentsInChildren<UILabel>().Any(l => l.text.StartsWith("튜토리얼 보상이 지급되었습니다")), 10));
				Assert.Equal((int)eTutorialType.Reward1, ServerStep());
			});
		}

		[Fact]
		public void ScenarioViewerPlaysAChapterSeenWithItsTitleToItsEnd()
		{
			Play("viewer", (int)eTutorialType.Scenario1_Clear, log =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_ScenarioViewer", new string[0]);
				// One second for the viewer panel to open before the chapter object is looked up.
				Engine.RunFor(1f);
				UIMapScenarioMgr chapter = Commands.Find("FloorObj002_001").GetComponent<UIMapScenarioMgr>();
				Assert.Equal("시나리오 1", chapter.labelScenarioIndex.text);
				Assert.True(chapter.goButton01.GetComponent<UIButton>().isEnabled);

				chapter.OnClicked_Button01();
				// Playback counts as started as soon as the button handler returns.
				Assert.True(P3AdvEngineMgr.IsPlaying);
				Assert.True(Pump(() => P3AdvEngineMgr.Instance.goScenario.activeSelf, 5));
				Assert.StartsWith("제 1 화", P3AdvEngineMgr.Instance.textScenarioName.text);
				// Twelve seconds of engine time let the chapter play to its end, after which the
				// log holds the title and the end marker.
				Engine.RunFor(12f);
				Assert.False(P3AdvEngineMgr.IsPlaying);
				Assert.Contains("제 1 화 전편", log.ToString());
				Assert.Contains("Scenario End : #1-1", log.ToString());
			});
		}

		[Fact]
		public void ScenarioViewerAreaButtonsMoveTheAreaListNotTheFloorList()
		{
			FromStart("viewerarea", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_ScenarioViewer", new string[0]);
				Engine.RunFor(1f);
				PanelScenarioViewerMgr viewer = Commands.Find("MainSceneMgr/aGoPanels[38]").GetComponent<PanelScenarioViewerMgr>();
				Vector3 area = viewer.scriptScrollViewArea.transform.localPosition;
				Vector3 floor = viewer.scriptScrollViewFloor.transform.localPosition;

				Commands.Call("MainSceneMgr/aGoPanels[38]", "OnClicked_NextArea", new string[0]);
				// NextArea shifts the area list left by 0.8 of a grid cell; with a cellWidth of
				// 200, x drops by 160. PrevArea must undo this exactly.
				Assert.Equal(area.x - viewer.scriptGridArea.cellWidth * 0.8f, viewer.scriptScrollViewArea.transform.localPosition.x);
				Commands.Call("MainSceneMgr/aGoPanels[38]", "OnClicked_PrevArea", new string[0]);
				Assert.Equal(area, viewer.scriptScrollViewArea.transform.localPosition);
				// Neither button may move the floor list.
				Assert.Equal(floor, viewer.scriptScrollViewFloor.transform.localPosition);
			});
		}

		[Fact]
		public void HeroEnchantGuideOffersTheLowestGradeHeroOfTheParty()
		{
			FromStart("enchantguide", () =>
			{
				// Party 1: grades 1, 1, 2 and 1, all at level 1; stones and gold for any enchant.
				P3TutorialMgr.iNaviCountFor_BattleCount = 4;
				// Every grade's stones at 99 and a large gold sum, so no cost can keep the guide
				// from appearing.
				for (int grade = 0; grade < P3GameMgr.Instance.aHeroEnchantStones.Length; grade++)
					P3GameMgr.Instance.aHeroEnchantStones[grade] = 99;
				P3GameMgr.Instance.iGold = 1000000;
				P3PartyMgr party = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
				Assert.Equal(2, (int)party.aMembers[3].tiCharacter.grade);

				Assert.True(PanelTutorialMgr.CheckAndShowTutorialBool(eTutorialBoolType.HeroEnchant));
				string text = PanelTutorialMgr.Instance.scriptUITutorialButtonBoxMgr.labelText.text;
				// The guide's text must begin with the full name of the hero in slot 4, not the
				// grade 2 hero in slot 3.
				Assert.StartsWith(P3String.GetCharacterFullName(party.aMembers[4]), text);
			});
		}

		[Fact]
		public void EtherEvolutionStepOpensTheNewHeroFirstInTheList()
		{
			FromStart("heroevo2", () =>
			{
				// The heroes listed by level, lowest first: the new level 1 hero of kind 67 heads the list.
				P3GlobalDatas.aCurrSortType[(int)P3GlobalDatas.eSortPage.Party] = (int)eHeroSortType.Level;
				// Ascending level order, so the lowest-level hero comes first.
				P3GlobalDatas.bDescSort = false;
				try
				{
					Assert.True(PanelTutorialMgr.CheckAndShowTutorial(eTutorialType.HeroEvolution2));
					TouchUntil(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroDetail);
					Assert.Equal(67, P3GlobalDatas.currSelectedCharacter.tiCharacter.index);
				}
				finally
				{
					// Restores the descending sort even when an assertion above fails.
					P3GlobalDatas.bDescSort = true;
				}
			}, account =>
			{
				// The first evolution done, its new hero (kind 67) at level 1; the other heroes grown past it.
				account.Set("tutorial_flag", (int)eTutorialType.HeroEvolution1);
				// Every existing hero is raised to at least level 2, so the added level 1 hero is
				// the only one at the lowest level.
				foreach (System.Collections.Generic.Dictionary<string, object> hero in account.Heroes)
					hero["job_level"] = Math.Max(2, Convert.ToInt32(hero["job_level"]));
				account.AddHero(66);
			});
		}

		[Fact]
		public void ScenarioSceneLoadsTheGameTablesFromTheBundles()
		{
			InHost("scenarioscene", () =>
			{
				// The scenario scene is loaded directly in the host, without any tutorial start.
				Engine.LoadScene("ScenarioSceneMgr");
				// The first run asks before the data download; the player confirms.
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				// Waits up to 30 for the tables to load from the bundles, then checks row 1 of the
				// Dungeon table.
				Assert.True(Pump(() => P3TableMgr.Instance.isLoadSucc, 30));
				Assert.Equal("숲 1", ((P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, 1)).NSL_scenario_name());
			});
		}
	}
}
