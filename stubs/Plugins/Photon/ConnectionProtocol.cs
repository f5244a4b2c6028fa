// Stand-in of Photon's ConnectionProtocol: every protocol is carried over one loopback TCP connection.
namespace ExitGames.Client.Photon {
	public enum ConnectionProtocol : byte {
		Udp = 0,
		Tcp = 1,
	}
}
