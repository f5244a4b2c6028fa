using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class MainSceneTests
	{
		const string NicknameInput = "MainSceneMgr/scriptUIInputUserNicknameMgr/inputUserNickname";

		[Fact]
		public void NicknameOfWrongLengthIsRefusedAndAGoodOneIsSentAndShown()
		{
			// A new player is asked for a name in the first step of the tutorial.
			FromTutorialStep("nick", 0, () =>
			{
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
			});
		}

		[Fact]
		public void TheRoomButtonInTheRoomKeepsTheRoomShown()
		{
			// A returning player in the Room touches the Room button again.
			FromStart("room-again", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Room", new string[0]);
				Pump(() => false, 1);
				Assert.Equal(eMainMode.Room, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
				Assert.Equal("Guest", Label("UIMainRoomTopInfoMgr/labelUserNickName"));
			});
		}
	}
}
