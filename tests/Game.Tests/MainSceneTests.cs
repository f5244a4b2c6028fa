using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class MainSceneTests : IDisposable
	{
		const string NicknameInput = "MainSceneMgr/scriptUIInputUserNicknameMgr/inputUserNickname";

		/// <summary>The start up to the main scene's room, for a player at the given tutorial step.</summary>
		static void Login(int tutorialFlag)
		{
			Engine.Reset();
			Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Program.StartServer();
			GameServerHost.Account.Set("tutorial_flag", tutorialFlag);
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			// A first run: it asks before the data download, and the player confirms.
			Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
			Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr != null && P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode != eMainMode._None, 30));
		}

		public void Dispose()
		{
			PatchServer.Stop();
			GameServerHost.Stop();
		}

		[Fact]
		public void LoginOpensTheRoomPanelWithTheAccountsGoldInTheTopInfo()
		{
			Login((int)eTutorialType._End);
			Assert.True(Pump(() => P3GlobalDatas.scriptUIMainTopInfoMgr.labelGold.text == "10,000", 5));
			MainSceneMgr main = P3GlobalDatas.scriptMainSceneMgr;
			GameObject room = main.aGoPanels[(int)eMainMode.Room];
			Assert.True(room.activeInHierarchy);
			Assert.NotNull(room.GetComponents<PanelMainRoomMgr>()[0]);
			Assert.Equal("Lv 1", P3GlobalDatas.scriptUIMainRoomTopInfoMgr.labelUserLevel.text);
		}

		[Fact]
		public void NicknameOfWrongLengthIsRefusedAndAGoodOneIsSentAndShown()
		{
			// A new player is asked for a name in the first step of the tutorial.
			Login(0);
			UIInputUserNicknameMgr dialog = P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr;
			// A new account is asked for its name once the main scene is in.
			Assert.True(Pump(() => dialog.labelMessage.text != "", 10));

			foreach (string wrong in new[] { "", "NineChars" })
			{
				dialog.labelMessage.text = "";
				Commands.Type(NicknameInput, wrong);
				Assert.StartsWith("2~8", dialog.labelMessage.text);
				Assert.Null(SystemMsgMgr.Instance.CurrentWindow);
			}

			Commands.Type(NicknameInput, "Hero7");
			Assert.Contains("[b]Hero7[/b]로", SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgRef>().labelMessage_Full.text);
			Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
			Assert.True(Pump(() => P3GlobalDatas.scriptUIMainRoomTopInfoMgr.labelUserNickName.text == "Hero7", 10));
			Assert.Equal("Hero7", GameServerHost.Account.Get("nick"));
		}
	}
}
