using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class NetworkTests
	{
		public NetworkTests()
		{
			Engine.Reset();
		}

		[Fact]
		public void LoginSentThroughNetworkMgrIsAnsweredAndTheLoginHandlerAdvancesTheScreen()
		{
			int port = GameServerHost.Start(0);
			try
			{
				P3NetworkMgr.serverAddress = "127.0.0.1:" + port;
				Login login = new GameObject("Login").AddComponent<Login>();
				login.ServerAddress = P3NetworkMgr.serverAddress;
				login.ApplicationName = P3NetworkMgr.applicationName;

				Assert.True(Pump(() => P3NetworkMgr.isExist && P3NetworkMgr.Instance.controller.IsConnected));
				Assert.Equal(Login.Status.Init, login.status);

				P3NetworkMgr.Instance.controller.ReqLogin("tester", "secret");

				Assert.True(Pump(() => login.status == Login.Status.Login));
				Assert.Equal("tester", GameServerHost.Account.Get("id"));
			}
			finally
			{
				Engine.Reset();
				GameServerHost.Stop();
			}
		}
	}
}
