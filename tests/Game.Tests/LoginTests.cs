/*
 * Runs the game from its start against the server and checks the guest login: the game ends up
 * with as many characters as the account has heroes, the top info shows the gold, and the Room
 * panel opens at level 1.
 */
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
		public void LoginSignsInAsGuestLoadsTheAccountAndOpensTheRoomWithTheAccountsGoldInTheTopInfo()
		{
			FromStart("login", () =>
			{
				Assert.True(P3GlobalDatas.bUseServer);
				Assert.StartsWith("guest", (string)P3GameMgr.Instance.account.userID);
				Assert.Equal(GameServerHost.Account.Heroes.Count, P3GameMgr.Instance.dicCharacters.Count);
				Assert.True(Pump(() => Label("UIMainTopInfoMgr/labelGold") == "10,000", 5));
				Assert.True(P3GlobalDatas.scriptMainSceneMgr.aGoPanels[(int)eMainMode.Room].activeInHierarchy);
				Assert.Equal("Lv 1", Label("UIMainRoomTopInfoMgr/labelUserLevel"));
			});
		}
	}
}
