/*
 * Opens scenes by name inside the host, the way its load command does, and checks each one through
 * labels, OnGUI controls and console output. For each test the console is redirected into a
 * StringWriter owned by that instance, so log text can be asserted; Dispose restores the original
 * writer. Load sends the load command before the test body, and Gui presses a control by its
 * label.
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
	/// The scenes no code loads, each opened by name as the host's load command does.
	public class SceneTests : IDisposable
	{
		readonly TextWriter m_Out = Console.Out;
		readonly StringWriter m_Log = new StringWriter();

		public SceneTests()
		{
			// xUnit makes a new instance for each test, so every test starts with an empty log.
			Console.SetOut(m_Log);
		}

		public void Dispose()
		{
			Console.SetOut(m_Out);
		}

		/// <summary>In a run of the host (Frames.InHost), the scene opened by name as the load command does.</summary>
		static void Load(string scene, Action job)
		{
			InHost(scene, () =>
			{
				Run("load " + scene);
				job();
			});
		}

		/// <summary>A typed command of the host (load, mouse, gui...).</summary>
		static void Run(string line)
		{
			new Commands().Run(line);
		}

		/// <summary>An OnGUI button pressed or text field typed into.</summary>
		static void Gui(string label)
		{
			Run("gui " + label);
		}

		[Fact]
		public void PatchSceneDownloadsTheVersionFileAndBundlesThenGoesToTheLoginScene()
		{
			Load("PatchSceneMgr", () =>
			{
				// The patch is finished when the status label reads Done, and the title and file
				// table are read only after that.
				Assert.True(Pump(() => Label("PatchSceneMgr/labelStatus") == "Done"));
				Assert.Equal("Patch complete.", Label("PatchSceneMgr/labelTitle"));
				Assert.Contains("DataTable.assetBundle", P3VersionFile.Instance.dicFileInfos.Keys);
				Assert.Contains("Patch complete : DataTable.assetBundle", m_Log.ToString());

				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");
				Assert.True(Pump(() => Application.loadedLevelName == "LoginScene"));
			});
		}

		[Fact]
		public void ProtocolTestClientLogsInAndEachStateHasItsRequestAnswered()
		{
			Load("Login", () =>
			{
				Login login = Commands.Find("Login").GetComponent<Login>();
				// Connecting, creating the user and logging in happen in that order, and each step
				// is sent only after the previous one shows in the status or the log.
				Gui("Connect");
				Assert.True(Pump(() => login.status == Login.Status.Connected));
				Gui("ID=tester");
				Gui("PW=1234");
				Gui("ReqCreateUser");
				Assert.True(Pump(() => m_Log.ToString().Contains("RES_CREATE_USER result =[SUCCESS]")));
				Gui("Login");
				Assert.True(Pump(() => login.status == Login.Status.Login));

				// Each row holds a state button, the request button pressed in that state, and the
				// response name whose result line must show up in the log.
				string[,] requests = {
					{ "InShop", "ReqShopList", "RES_SHOP_LIST" }, { "InBag", "ReqInventoryList", "RES_INVENTORY_LIST" },
					{ "InDungeon", "ReqDungeonFloorList", "RES_DUNGEON_FLOOR_LIST" }, { "InHero", "ReqHeroList", "RES_HERO_LIST" },
					{ "InForge", "ReqCraft", "RES_CRAFT" }, { "InEnchant", "ReqHeroElementEnchant", "RES_HERO_ELEMENT_ENCHANT" },
					{ "InTransfer", "ReqHeroEnchant", "RES_HERO_ENCHANT" }, { "InSummon", "ReqElementSummon", "RES_ELEMENT_SUMMON" },
					{ "InFriend", "ReqFriendList", "RES_FRIEND_LIST" }, { "InPostBox", "ReqPostCount", "RES_POST_COUNT" },
					{ "InBoss", "ReqBossList", "RES_BOSS_LIST" },
				};
				// For row 0 the loop presses InShop and ReqShopList, waits for RES_SHOP_LIST
				// result in the log, then presses GotoBack before the next row.
				for (int i = 0; i < requests.GetLength(0); i++)
				{
					Gui(requests[i, 0]);
					Gui(requests[i, 1]);
					// The request name is the failure message, so a failing row is named. The
					// lambda reads i while Pump runs inside this iteration, so it sees the current
					// row.
					Assert.True(Pump(() => m_Log.ToString().Contains(requests[i, 2] + " result")), requests[i, 1]);
					Gui("GotoBack");
				}
				Assert.Contains("HeroSN[1001]", m_Log.ToString());
			});
		}

		[Fact]
		public void SideScrollerMovesTheFloorAndSpawnsAMonsterAfterItsDistance()
		{
			Load("GameMain", () =>
			{
				// The pointer is placed and the press begins before the frames run, so all 75
				// frames run with the press held.
				Run("wait 1");
				Run("mouse 1000 300");
				Commands.Call("GameMain", "OnPress", new[] { "True" });
				for (int i = 0; i < 75; i++)
					Engine.Frame();
				Assert.Equal(72f, Commands.Find("GameMain").transform.localPosition.x);
				Commands.Call("GameMain", "OnPress", new[] { "False" });

				// Single throws unless exactly one object has a Monster, so this also checks that
				// just one was spawned.
				Monster monster = Engine.AllObjects.Select(go => go.GetComponents<Monster>().FirstOrDefault()).Single(m => m != null);
				Assert.StartsWith("Floor", monster.transform.parent.name);
				Assert.DoesNotContain("[Exception]", m_Log.ToString());
			});
		}

		[Fact]
		public void TestSceneAddsAndRemovesCopiesOnBothPanelsAndSwitchesThem()
		{
			Load("TestSceneMgr", () =>
			{
				TestSceneMgr mgr = Commands.Find("TestSceneMgr").GetComponent<TestSceneMgr>();
				// Two adds and one remove leave two children on each panel.
				Gui("+\n(1)");
				Gui("+\n(2)");
				Gui("-\n(3)");
				Assert.Equal(2, mgr.goPanel1.transform.childCount);
				Assert.Equal(2, mgr.goPanel2.transform.childCount);

				Gui("Material\nx15");
				Assert.False(mgr.goPanel1.activeSelf);
				Assert.True(mgr.goPanel2.activeSelf);
			});
		}

		[Fact]
		public void PatchTestLoadsTheVersionFileThenDownloadsItsBundles()
		{
			Load("TestPatchMgr", () =>
			{
				Gui("Load version file");
				Assert.True(Pump(() => m_Log.ToString().Contains("Version File Load Complete")));
				Gui("Check caching files\nand\ndownload new files");
				Assert.True(Pump(() => Label("TestPatchMgr/labelStatus") == "Done"));
				Assert.Equal("Patch complete.", Label("TestPatchMgr/labelTitle"));
				Assert.Contains("Patch complete : DataTable.assetBundle", m_Log.ToString());
			});
		}

		[Fact]
		public void ScenarioTestStepsToTheNextCodeAndAnswersThatItHasNoSuchScenario()
		{
			Load("ScenarioTestMgr", () =>
			{
				Commands.Call("ScenarioTestMgr", "OnClicked_RunScenario_Next", new string[0]);
				Assert.Equal("#1-1", Commands.Find("ScenarioTestMgr").GetComponent<ScenarioTestMgr>().input.value);
				Assert.Equal("시나리오를 찾을수 없습니다.\n\n#1-1", Label("_SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// No scenario code is saved to PlayerPrefs when no scenario is found.
				Assert.False(PlayerPrefs.HasKey("ScenarioTest"));
			});
		}

		[Fact]
		public void LetterTestLogsWhichCharactersAreLettersOrDigits()
		{
			Load("LetterTest", () =>
			{
				// Only log lines that read exactly True or False after trimming are kept, in
				// order, so other output does not disturb the comparison.
				Assert.Equal("False False True True True True False False", string.Join(" ", m_Log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l == "True" || l == "False")));
			});
		}

		[Fact]
		public void HeroSwapTextureTestAfterTheLoginShowsItsHeroAndRebuildsItForTheNextIndex()
		{
			// The login loads the tables the test scene reads.
			FromStart("heroswap", () =>
			{
				Run("load TestHeroSwapTexture");
				TestHeroSwapTextureMgr mgr = Commands.Find("TestHeroSwapTextureMgr").GetComponent<TestHeroSwapTextureMgr>();
				// The first hero object is kept so that its replacement can be checked: after the
				// index step and one frame, it compares equal to null, as Unity does for destroyed
				// objects, while slot 0 holds a new one.
				GameObject hero = mgr.aGoHero[0];
				Assert.NotEmpty(mgr.aLabelName[0].text);
				Gui("HeroIndex +1");
				Engine.Frame();
				Assert.Equal(2, mgr.iJobIndex);
				Assert.True(hero == null);
				Assert.NotNull(mgr.aGoHero[0]);
			});
		}
	}
}
