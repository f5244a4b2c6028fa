// Stand-in of Photon Chat's ChatClient: talks to the chat relay of the server stand-in over a loopback PhotonPeer; callbacks come in Service.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat {
	/// <summary>
	/// Connect authenticates with the user id; the server stand-in then relays what is published in
	/// a channel to its subscribers and private messages to their target (and back to the sender).
	/// </summary>
	public class ChatClient : IPhotonPeerListener {
		/// <summary>Where the chat server is ("host:port"); it points at 127.0.0.1, the host sets the port.</summary>
		public static string ServerAddress = "127.0.0.1:5055";

		public string ChatRegion = "EU";
		public string UserId { get; private set; }
		public int MessageLimit;
		public readonly Dictionary<string, ChatChannel> PublicChannels = new Dictionary<string, ChatChannel>();
		public readonly Dictionary<string, ChatChannel> PrivateChannels = new Dictionary<string, ChatChannel>();

		readonly IChatClientListener listener;
		PhotonPeer chatPeer;
		ChatState state = ChatState.Uninitialized;

		public ChatClient(IChatClientListener listener) {
			this.listener = listener;
		}

		public ChatState State {
			get { return state; }
			private set {
				if (state == value)
					return;
				state = value;
				listener.OnChatStateChange(state);
			}
		}

		public bool CanChat {
			get { return State == ChatState.ConnectedToFrontEnd; }
		}

		/// <summary>
		/// Unlike Photon Chat, which goes through its name server to a front end picked by
		/// ChatRegion and authenticates there with appId, appVersion and authValues, this stub
		/// connects straight to ServerAddress and later authenticates with the user id alone;
		/// appVersion, authValues and ChatRegion go unused.
		/// </summary>
		public bool Connect(string appId, string appVersion, string userId, object authValues) {
			if (chatPeer != null && chatPeer.PeerState != PeerStateValue.Disconnected)
				return false;
			UserId = userId;
			chatPeer = new PhotonPeer(this, ConnectionProtocol.Tcp);
			if (!chatPeer.Connect(ServerAddress, appId))
				return false;
			State = ChatState.ConnectingToFrontEnd;
			return true;
		}

		public void Service() {
			if (chatPeer != null)
				chatPeer.Service();
		}

		public void Disconnect() {
			if (chatPeer == null || chatPeer.PeerState == PeerStateValue.Disconnected)
				return;
			State = ChatState.Disconnecting;
			chatPeer.Disconnect();
		}

		/// <summary>The stand-in peer's worker ends with its connection, so this only disconnects.</summary>
		public void StopThread() {
			Disconnect();
		}

		public bool Subscribe(string[] channels) {
			if (!CanChat || channels == null || channels.Length == 0)
				return false;
			return Send(ChatOperationCode.Subscribe, ChatParameterCode.Channels, channels);
		}

		public bool Unsubscribe(string[] channels) {
			if (!CanChat || channels == null || channels.Length == 0)
				return false;
			return Send(ChatOperationCode.Unsubscribe, ChatParameterCode.Channels, channels);
		}

		public bool PublishMessage(string channelName, object message) {
			if (!CanChat || string.IsNullOrEmpty(channelName))
				return false;
			Dictionary<byte, object> parameters = new Dictionary<byte, object>();
			parameters[ChatParameterCode.Channel] = channelName;
			parameters[ChatParameterCode.Message] = message;
			return chatPeer.OpCustom(ChatOperationCode.Publish, parameters, true);
		}

		public bool SendPrivateMessage(string target, object message) {
			if (!CanChat || string.IsNullOrEmpty(target))
				return false;
			Dictionary<byte, object> parameters = new Dictionary<byte, object>();
			parameters[ChatParameterCode.UserId] = target;
			parameters[ChatParameterCode.Message] = message;
			return chatPeer.OpCustom(ChatOperationCode.SendPrivate, parameters, true);
		}

		public bool SetOnlineStatus(int status) {
			return SetOnlineStatus(status, null);
		}

		public bool SetOnlineStatus(int status, object message) {
			if (!CanChat)
				return false;
			Dictionary<byte, object> parameters = new Dictionary<byte, object>();
			parameters[ChatParameterCode.Status] = status;
			if (message != null)
				parameters[ChatParameterCode.Message] = message;
			return chatPeer.OpCustom(ChatOperationCode.UpdateStatus, parameters, true);
		}

		public bool TryGetChannel(string channelName, bool isPrivate, out ChatChannel channel) {
			if (isPrivate)
				return PrivateChannels.TryGetValue(channelName, out channel);
			return PublicChannels.TryGetValue(channelName, out channel);
		}

		bool Send(byte operationCode, byte parameterCode, object value) {
			Dictionary<byte, object> parameters = new Dictionary<byte, object>();
			parameters[parameterCode] = value;
			return chatPeer.OpCustom(operationCode, parameters, true);
		}

		void IPhotonPeerListener.DebugReturn(DebugLevel level, string message) {
			UnityEngine.Debug.Log("ChatClient: " + message);
		}

		void IPhotonPeerListener.OnStatusChanged(StatusCode statusCode) {
			switch (statusCode) {
			case StatusCode.Connect:
				Send(ChatOperationCode.Authenticate, ChatParameterCode.UserId, UserId ?? string.Empty);
				State = ChatState.Authenticating;
				break;
			case StatusCode.Disconnect:
			case StatusCode.ExceptionOnConnect:
				PublicChannels.Clear();
				State = ChatState.Disconnected;
				listener.OnDisconnected();
				break;
			}
		}

		void IPhotonPeerListener.OnOperationResponse(OperationResponse operationResponse) {
			if (operationResponse.OperationCode == ChatOperationCode.Authenticate) {
				if (operationResponse.ReturnCode == 0) {
					State = ChatState.ConnectedToFrontEnd;
					listener.OnConnected();
				}
				else {
					UnityEngine.Debug.Log("ChatClient: authentication failed: " + operationResponse.DebugMessage);
					Disconnect();
				}
			}
		}

		void IPhotonPeerListener.OnEvent(EventData eventData) {
			switch (eventData.Code) {
			case ChatEventCode.Subscribe: {
				string[] channels = (string[])eventData[ChatParameterCode.Channels];
				bool[] results = (bool[])eventData[ChatParameterCode.SubscribeResults];
				for (int i = 0; i < channels.Length; i++) {
					if (results[i] && !PublicChannels.ContainsKey(channels[i])) {
						ChatChannel channel = new ChatChannel(channels[i]);
						channel.MessageLimit = MessageLimit;
						PublicChannels.Add(channel.Name, channel);
					}
				}
				listener.OnSubscribed(channels, results);
				break;
			}
			case ChatEventCode.Unsubscribe: {
				string[] channels = (string[])eventData[ChatParameterCode.Channels];
				foreach (string name in channels)
					PublicChannels.Remove(name);
				listener.OnUnsubscribed(channels);
				break;
			}
			case ChatEventCode.ChatMessages: {
				string channelName = (string)eventData[ChatParameterCode.Channel];
				string[] senders = (string[])eventData[ChatParameterCode.Senders];
				object[] messages = (object[])eventData[ChatParameterCode.Messages];
				ChatChannel channel;
				if (PublicChannels.TryGetValue(channelName, out channel))
					channel.Add(senders, messages);
				listener.OnGetMessages(channelName, senders, messages);
				break;
			}
			case ChatEventCode.PrivateMessage: {
				string sender = (string)eventData[ChatParameterCode.Sender];
				object message = eventData[ChatParameterCode.Message];
				// The private channel is named after the other user of the conversation.
				string channelName = sender == UserId ? (string)eventData[ChatParameterCode.UserId] : sender;
				ChatChannel channel;
				if (!PrivateChannels.TryGetValue(channelName, out channel)) {
					channel = new ChatChannel(channelName);
					channel.IsPrivate = true;
					channel.MessageLimit = MessageLimit;
					PrivateChannels.Add(channelName, channel);
				}
				channel.Add(sender, message);
				listener.OnPrivateMessage(sender, message, channelName);
				break;
			}
			case ChatEventCode.StatusUpdate: {
				object message = eventData[ChatParameterCode.Message];
				listener.OnStatusUpdate((string)eventData[ChatParameterCode.Sender], (int)eventData[ChatParameterCode.Status], message != null, message);
				break;
			}
			}
		}
	}
}
