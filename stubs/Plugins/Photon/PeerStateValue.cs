// Stand-in of Photon's PeerStateValue: where the peer's connection stands.
namespace ExitGames.Client.Photon {
	public enum PeerStateValue : byte {
		Disconnected = 0,
		Connecting = 1,
		Connected = 3,
		Disconnecting = 4,
	}
}
