/*
 * Handler for Photon operation responses, identified by a Code byte.
 */
using ExitGames.Client.Photon;

public interface IPhotonOperationHandler {
	byte Code { get; }

	void HandleResponse (OperationResponse response);

	void OnHandleResponse (OperationResponse response);
}
