// Stand-in of Photon Chat's parameter codes of its operations and events.
namespace ExitGames.Client.Photon.Chat {
	public static class ChatParameterCode {
		public const byte Channels = 0;
		public const byte Channel = 1;
		public const byte Messages = 2;
		public const byte Message = 3;
		public const byte Senders = 4;
		public const byte Sender = 5;
		public const byte Status = 10;
		public const byte SubscribeResults = 15;
		public const byte UserId = 225;
	}
}
