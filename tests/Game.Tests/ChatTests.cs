using System;
using ExitGames.Client.Photon.Chat;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class ChatTests
	{
		class OtherPlayer : IChatClientListener
		{
			public void OnConnected() { }
			public void OnDisconnected() { }
			public void OnChatStateChange(ChatState state) { }
			public void OnSubscribed(string[] channels, bool[] results) { }
			public void OnUnsubscribed(string[] channels) { }
			public void OnGetMessages(string channelName, string[] senders, object[] messages) { }
			public void OnPrivateMessage(string sender, object message, string channelName) { }
			public void OnStatusUpdate(string user, int status, bool gotMessage, object message) { }
		}

		[Fact]
		public void ChatJoinsItsChannelSendsThroughTheRelayAndShowsTheReceivedLine()
		{
			Engine.Reset();
			int port = GameServerHost.Start(0);
			try
			{
				P3NetworkMgr.serverAddress = "127.0.0.1:" + port;
				ChatClient.ServerAddress = "127.0.0.1:" + port;
				Login login = new GameObject("Login").AddComponent<Login>();
				login.ServerAddress = P3NetworkMgr.serverAddress;
				login.ApplicationName = P3NetworkMgr.applicationName;
				Assert.True(Pump(() => P3NetworkMgr.isExist && P3NetworkMgr.Instance.controller.IsConnected));

				// A signed-in player past the first tutorial enters the main scene.
				P3GlobalDatas.bUseServer = true;
				P3TutorialMgr.NProc_SetTutorialTypeFlag(P3TutorialMgr.TutorialType.END_RAID_GL);
				P3GameMgr.Instance.account.userNickName = "tester";
				PhotonClient._chatClient = null; // a fresh chat client and lists for this run
				PhotonClient.chat_string_list.Clear();
				PhotonClient.chat_channel_list.Clear();
				// The main scene holds the system message manager; the chat panel prefab holds PhotonChat.
				GameObject msg = new GameObject("SystemMsgMgr");
				msg.SetActive(false);
				Engine.Wire(msg.AddComponent<SystemMsgMgr>());
				msg.SetActive(true);
				((GameObject)Resources.Load("PhotonChat/prefPanelPhotonChat")).AddComponent<PhotonChat>();
				PhotonChat.CheckAndShowChatWhenEnterScene();
				PhotonChat chat = PhotonChat.Instance;

				Assert.True(Pump(() => PhotonClient.chat_channel_list.Contains("P3Chat0")));
				Assert.Equal("P3Chat0", chat.selectedChannelName);

				// Another player in the same channel, on a plain chat client.
				ChatClient other = new ChatClient(new OtherPlayer());
				Assert.True(other.Connect("app", "1.0", "friend", null));
				Assert.True(Pump(() => { other.Service(); return other.CanChat; }));
				other.Subscribe(new[] { "P3Chat0" });
				Assert.True(Pump(() => { other.Service(); return other.PublicChannels.ContainsKey("P3Chat0"); }));

				// The player types and submits; the relay hands the line to both.
				chat.text.gameObject.AddComponent<BoxCollider>(); // the chat text's drag area in the panel's art
				chat.input.value = "hello";
				chat.OnSubmit();
				Assert.True(Pump(() => { other.Service(); return other.PublicChannels["P3Chat0"].Messages.Contains("hello")
					&& chat.chatClient.PublicChannels["P3Chat0"].Messages.Contains("hello"); }));
				Assert.Equal("tester", other.PublicChannels["P3Chat0"].Senders[0]);

				// The other player answers; PhotonChat shows it (its own echo is not shown twice).
				other.PublishMessage("P3Chat0", "hi tester");
				Assert.True(Pump(() => { other.Service(); return chat.chat_string_list.Count == 2; }));
				Assert.Equal(new[] { "[00FF00FF]tester: [FFFFFFFF]hello", "[00FF00CC]friend: [FFFFFFCC]hi tester" }, chat.chat_string_list);
				Assert.Equal("[00FF00FF]tester: [FFFFFFFF]hello\r\n[00FF00CC]friend: [FFFFFFCC]hi tester", chat.text.text);
			}
			finally
			{
				Engine.Reset();
				GameServerHost.Stop();
			}
		}
	}
}
