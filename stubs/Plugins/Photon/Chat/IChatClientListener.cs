// Stand-in of Photon Chat's IChatClientListener: the callbacks ChatClient.Service raises.
namespace ExitGames.Client.Photon.Chat {
	/// <summary>
	/// Lacks Photon's DebugReturn callback; ChatClient logs to the Unity console instead.
	/// </summary>
	public interface IChatClientListener {
		void OnConnected();
		void OnDisconnected();
		void OnChatStateChange(ChatState state);
		void OnSubscribed(string[] channels, bool[] results);
		void OnUnsubscribed(string[] channels);
		void OnGetMessages(string channelName, string[] senders, object[] messages);
		void OnPrivateMessage(string sender, object message, string channelName);
		void OnStatusUpdate(string user, int status, bool gotMessage, object message);
	}
}
