using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class LoginTests
	{
		[Fact]
		public void LoginSceneSignsInAsGuestLoadsTheAccountAndGoesToTheMainScene()
		{
			Engine.Reset();
			Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			Program.StartServer();
			try
			{
				Scenes.Install();
				Engine.LoadScene("SplashScene");

				// The first run asks before the data download; the player confirms.
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);

				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
				Assert.True(P3GlobalDatas.bUseServer);
				Assert.StartsWith("guest", (string)P3GameMgr.Instance.account.userID);
				Assert.Equal(GameServerHost.Account.Heroes.Count, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal(10000, (int)P3GameMgr.Instance.iGold);
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
			}
		}
	}
}
