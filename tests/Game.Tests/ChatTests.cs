/*
 * Checks the in-game chat against a second chat client connected to the same chat service. A line
 * the player submits reaches the other client, the other client's answer appears once in the
 * game's chat text, and a channel picked from the list is joined. The second client handles
 * traffic only when Service is called, so every wait that depends on it calls Service inside the
 * Pump condition. The game's own client is served by the game's frames.
 */
using System;
using System.Linq;
using ExitGames.Client.Photon.Chat;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class ChatTests
	{
		/// <summary>
		/// Listener for the second client. The test reads that client's channels directly, so every
		/// callback is left empty.
		/// </summary>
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
		public void ALineSubmittedInTheChatIsRelayedTheAnswerShownAndTheChosenChannelJoined()
		{
			FromStart("chat", () =>
			{
				PhotonChat chat = PhotonChat.Instance;
				// The chat panel is opened only after the game's client has joined the first
				// channel, so the line submitted later has a channel to go to.
				Assert.True(Pump(() => chat.chatClient != null && chat.chatClient.PublicChannels.ContainsKey("P3Chat0"), 10));
				Commands.Call("UIMainRoomTopInfoMgr", "OnClicked_Chat", new string[0]);
				Assert.True(chat.obj_full_chat.activeSelf);

				// Another player in the same channel, on a plain chat client.
				ChatClient other = new ChatClient(new OtherPlayer());
				// The second client connects as user "friend", and that name is the sender shown
				// in the game's chat text later.
				Assert.True(other.Connect("app", "1.0", "friend", null));
				Assert.True(Pump(() => { other.Service(); return other.CanChat; }));
				other.Subscribe(new[] { "P3Chat0" });
				Assert.True(Pump(() => { other.Service(); return other.PublicChannels.ContainsKey("P3Chat0"); }));

				// The player types and submits; the relay hands the line to the other player.
				Commands.Type("SystemMsgMgr/_P3PanelChat/input", "hello");
				Commands.Call("SystemMsgMgr/_P3PanelChat", "OnSubmit", new string[0]);
				Assert.True(Pump(() => { other.Service(); return other.PublicChannels["P3Chat0"].Messages.Contains("hello"); }));
				string nick = P3GameMgr.Instance.account.userNickName;
				Assert.Equal(nick, other.PublicChannels["P3Chat0"].Senders[0]);

				// The other player answers; the chat shows it (its own echo is not shown twice).
				other.PublishMessage("P3Chat0", "hi");
				// The count settles at two only if the player's own line is not added again when
				// the service hands it back. The other client keeps calling Service meanwhile, so
				// its answer is actually sent.
				Assert.True(Pump(() => { other.Service(); return chat.chat_string_list.Count == 2; }));
				Assert.Equal("[00FF00FF]" + nick + ": [FFFFFFFF]hello\r\n[00FF00CC]friend: [FFFFFFCC]hi", Label("SystemMsgMgr/_P3PanelChat/text"));

				// The channel list offers the channels; the one chosen is joined.
				Commands.Call("SystemMsgMgr/_P3PanelChat", "OnClickChannel", new string[0]);
				// Only active labels under channel_list are read, so hidden rows are left out, and
				// the labels are expected in list order.
				Assert.Equal(new[] { "P3Chat0", "P3Chat1" }, Engine.AllObjects.Where(go => go.activeInHierarchy && Commands.PathOf(go).StartsWith("SystemMsgMgr/_P3PanelChat/channel_list/"))
					.SelectMany(go => go.GetComponents<UILabel>()).Select(label => label.text));
				Commands.Call("SystemMsgMgr/_P3PanelChat", "ClickChangeChannel", new[] { "P3Chat1" });
				// The switch is complete once the game's client holds the second channel; the
				// panel's selected name must follow it.
				Assert.True(Pump(() => chat.chatClient.PublicChannels.ContainsKey("P3Chat1"), 10));
				Assert.Equal("P3Chat1", chat.selectedChannelName);
			});
		}
	}
}
