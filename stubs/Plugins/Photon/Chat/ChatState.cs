// Stand-in of Photon Chat's ChatState: where the chat client's connection stands.
namespace ExitGames.Client.Photon.Chat {
	public enum ChatState {
		Uninitialized,
		ConnectingToFrontEnd,
		Authenticating,
		ConnectedToFrontEnd,
		Disconnecting,
		Disconnected,
	}
}
