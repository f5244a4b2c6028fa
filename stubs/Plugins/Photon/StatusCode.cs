// Stand-in of Photon's StatusCode: the connection states the peer reports through OnStatusChanged.
namespace ExitGames.Client.Photon {
	public enum StatusCode {
		Connect = 1024,
		Disconnect = 1025,
		Exception = 1026,
		ExceptionOnConnect = 1023,
		SendError = 1030,
		DisconnectByServer = 2041,
	}
}
