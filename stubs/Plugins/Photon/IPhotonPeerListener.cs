// Stand-in of Photon's IPhotonPeerListener: the callbacks PhotonPeer.Service raises on the caller's thread.
namespace ExitGames.Client.Photon {
	public interface IPhotonPeerListener {
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}
}
