// Stand-in of Photon Chat's event codes, as the server stand-in relays them to the chat clients.
namespace ExitGames.Client.Photon.Chat {
	public static class ChatEventCode {
		public const byte ChatMessages = 0;
		public const byte PrivateMessage = 2;
		public const byte StatusUpdate = 4;
		public const byte Subscribe = 5;
		public const byte Unsubscribe = 6;
	}
}
