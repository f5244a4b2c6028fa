using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SkillPartyTests
	{
		/// <summary>Runs frames until the condition holds, giving the loopback servers real time.</summary>
		static bool Pump(Func<bool> condition, double seconds = 30)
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

		static string s_SavedDataPath;

		/// <summary>From the start through the login (a first run, in saved data of its own) to the main scene's room, its party shown.</summary>
		static void EnterRoom()
		{
			s_SavedDataPath = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Engine.Reset();
			Program.StartServer();
			GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
			Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => RoomHero(1) != null && RoomHero(1).labelName.text != ""));
		}

		static UIMainRoomHeroMgr RoomHero(int slot)
		{
			PanelMainRoomMgr room = P3GlobalDatas.scriptPanelMainRoomMgr;
			return room == null || !room.gameObject.activeInHierarchy ? null : room.aScriptUIMainPartyListObjMgr[1].aScriptUIMainRoomHeroMgrs[slot];
		}

		/// <summary>The text of the active label at that path, as show prints it.</summary>
		static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponents<UILabel>()[0].text;
		}

		static void Stop()
		{
			PatchServer.Stop();
			GameServerHost.Stop();
			Engine.PersistentDataPath = s_SavedDataPath;
		}

		[Fact]
		public void RoomFormationIsSavedWithTheServerAndLoadedAtTheNextLogin()
		{
			EnterRoom();
			try
			{
				Assert.Equal("공격s", RoomHero(2).labelFormation.text);
				Commands.Call("MainSceneMgr/aGoPanels[1]/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[2]", "OnClicked_Formation", new string[0]);
				Assert.True(Pump(() => Convert.ToInt32(GameServerHost.Account.Party(1)[2]["ePartyFormation"]) == (int)dralelor.ePartyFormation.Front));

				Commands.Call("_P3GlobalEventMgr", "ProcLogout", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "LoginScene"));
				Assert.True(Pump(() => RoomHero(2) != null && RoomHero(2).labelName.text != ""));
				Assert.Equal("방어s", RoomHero(2).labelFormation.text);
				Assert.Equal("공격s", RoomHero(1).labelFormation.text);
			}
			finally
			{
				Stop();
			}
		}
		[Fact]
		public void SkillPanelEnchantsTheSkillOfARoomHeroAndThenAsksForTheHeroLevel()
		{
			EnterRoom();
			try
			{
				Commands.Click("MainSceneMgr/aGoPanels[1]/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[4]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelMainHeroMgr != null));
				Commands.Click("MainSceneMgr/aGoPanels[5]/aUISkillIconMgr[1]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelSkillMgr != null));
				Commands.Call("MainSceneMgr/aGoPanels[11]", "OnClicked_TabButton_1", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[11]/scriptUISkillEnchantMgr", "OnClicked_SkillEnchant", new string[0]);
				PanelSkillMgr panel = P3GlobalDatas.scriptPanelSkillMgr;
				Assert.True(Pump(() => panel.scriptUISkillCardMgr.scriptUISkillIconMgr.labelSkillEnchantLevel.text == "+1"));
				Assert.Equal(1, Convert.ToInt32(((System.Collections.Generic.Dictionary<string, object>)GameServerHost.Account.Heroes[3]["skill1"])["enchant_level"]));

				// The hero's level (1) caps the skill's enchant level.
				Commands.Call("MainSceneMgr/aGoPanels[11]/scriptUISkillEnchantMgr", "OnClicked_SkillEnchant", new string[0]);
				Assert.Equal("스킬을 강화하기 위한 영웅레벨이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			}
			finally
			{
				Stop();
			}
		}
	}
}
