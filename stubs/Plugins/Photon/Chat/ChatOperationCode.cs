// Stand-in of Photon Chat's operation codes, as the chat client sends them to the server stand-in.
namespace ExitGames.Client.Photon.Chat {
	public static class ChatOperationCode {
		public const byte Subscribe = 0;
		public const byte Unsubscribe = 1;
		public const byte Publish = 2;
		public const byte SendPrivate = 3;
		public const byte UpdateStatus = 5;
		public const byte Authenticate = 230;
	}
}
