// Stand-in of Photon Chat's ChatUserStatus: the online states a user can set, as ints.
namespace ExitGames.Client.Photon.Chat {
	public static class ChatUserStatus {
		public const int Offline = 0;
		public const int Invisible = 1;
		public const int Online = 2;
		public const int Away = 3;
		public const int DND = 4;
		public const int LFG = 5;
		public const int Playing = 6;
	}
}
